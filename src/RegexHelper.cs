/*
 * Static regular-expression helpers for plain strings and URLs: stripping bracketed text, keeping
 * or counting Han characters in the U+4E00 to U+9FA5 range, splitting a query string into
 * lowercase-keyed name/value pairs, and pulling the host out of an http or https address. The
 * methods share no state and each builds its own Regex per call, so they can be called in any
 * order. SerializeHelper.ParamParse relies on the first ParseUrl overload.
 */
using System;
using System.Collections.Specialized;
using System.Text.RegularExpressions;

namespace BRIVOVIO.Common.Helpers
{
    public class RegexHelper
    {
        #region 正则表达式
        /// <summary>
        /// 移除字符串当中的括号()及其中的内容 
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns> 
        public static string RemoveParenthesesWithContent(string input)
        {
            // The match runs from an opening parenthesis to a closing one with no opening
            // parenthesis between, in a single pass, so "a(b(c)d)" loses only "(c)" and becomes
            // "a(bd)".
            return Regex.Replace(input, @"\([^\(]*\)", "");
        }

        /// <summary>
        /// 移除字符串当中的括号（）及其中的内容 
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns> 
        public static string RemoveChineseParenthesesWithContent(string input)
        {
            // Same single pass as above but with full-width brackets, so half-width parentheses
            // are left untouched.
            return Regex.Replace(input, @"（[^（]*）", "");
        }

        /// <summary>
        /// 移除字符串当中非汉字的字符
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns> 
        public static string HaveChinese(string input)
        {
            // Every character outside U+4E00 to U+9FA5 is deleted, so "a中b文1" returns "中文"; the
            // result is the kept Han text, not a yes/no test.
            return Regex.Replace(input, @"[^\u4e00-\u9fa5]", "");
        }
        /// <summary>
        /// 解析url参数为NameVlaueCollection
        /// </summary>
        /// <param name="url"></param>
        /// <param name="separator">分隔符，默认为 & </param>
        /// <returns></returns>
        public static NameValueCollection ParseUrl(string url, string separator = "&")
        {
            NameValueCollection collection = null;
            if (!string.IsNullOrEmpty(url))
            {
                try
                {
                    //不直接使用 Uri类 原因是 Uri 使用 urlEncoding编码会导致 "." 变成 "%2E", "," 变成 "%2C"等.
                    int index = url.IndexOf('?');
                    string url2 = url;
                    // Without a '?', the whole string is scanned for pairs.
                    if (index != -1) url2 = url.Substring(index + 1);

                    // The separator is placed inside a character class, so values stop at any of
                    // its characters; a value needs at least one character, so "a=&b=2" yields
                    // only b=2.
                    Regex reg = new Regex(string.Format(@"(^|{0}')?(\w+)=([^{0}]+)({0}|$)?", separator), RegexOptions.Compiled);
                    MatchCollection matchs = reg.Matches(url2);
                    collection = new NameValueCollection();
                    foreach (Match match in matchs)
                    {
                        // Keys are lowercased and Add appends, so "?Id=1&id=2" stores both under
                        // "id" and the indexer returns "1,2".
                        collection.Add(match.Result("$2").ToLower(), match.Result("$3"));
                    }
                }
                catch
                {
                }
            }
            // A null or empty url gives null; an exception inside the try is swallowed and returns
            // whatever existed by then, which is null if the collection was not yet created.
            return collection;
        }
        /// <summary>
        /// 解析url参数为NameVlaueCollection 过滤url参数值为空的参数名
        /// </summary>
        /// <param name="url"></param>
        /// <param name="baseUrl">通过out 输出url的 ？前面的部分 </param>
        /// <returns></returns>
        public static NameValueCollection ParseUrl(string url, out string baseUrl)
        {
            baseUrl = "";
            if (string.IsNullOrEmpty(url)) return null;
            NameValueCollection collection = new NameValueCollection();
            try
            {
                var index = url.IndexOf('?');
                if (index == -1) baseUrl = url; else baseUrl = url.Substring(0, index);
                // A '?' as the last character returns null, while no '?' at all leaves index at
                // -1, so the whole url is both baseUrl and the text parsed for pairs.
                if (index == url.Length - 1) return null;
                var realUrl = url.Substring(index + 1);
                Regex reg = new Regex(@"(^|&)?(\w+)=([^&]+)(&|$)?", RegexOptions.Compiled);
                MatchCollection matchs = reg.Matches(realUrl);
                foreach (Match match in matchs)
                {
                    collection.Add(match.Result("$2").ToLower(), match.Result("$3"));
                }
            }
            catch
            {
            }
            // Unlike the first overload, an exception here returns the partly filled collection,
            // never null.
            return collection;
        }
        /// <summary>
        /// 获取串中包含的汉字个数
        /// </summary>
        public static int GetHanNumFromString(string str)
        {
            int count = 0;
            // The anchored pattern is tested against one character at a time, so each character in
            // U+4E00 to U+9FA5 adds one; a null str throws at str.Length.
            Regex regex = new Regex(@"^[\u4E00-\u9FA5]{0,}$");
            for (int i = 0; i < str.Length; i++)
            {
                if (regex.IsMatch(str[i].ToString()))
                {
                    count++;
                }
            }
            return count;
        }
        /// <summary>  
        /// 取url中的域名  
        /// 修正：url中不包含http://或为https://  
        /// </summary>  
        /// <param name="url"></param>  
        /// <returns></returns>  
        public static string GetDomain(string url)
        {
            const string pattern = @"(http|https)://(?<domain>[^(:|/]*)";
            Regex reg = new Regex(pattern, RegexOptions.IgnoreCase);
            Match mc = reg.Match(url);
            string host = String.Empty;
            if (mc.Groups["domain"] != null)
            {
                // When nothing matches, the group still exists with an empty Value, so the method
                // returns an empty string rather than null.
                host = mc.Groups["domain"].Value;
            }
            return host;
        }
        #endregion
    }

}
