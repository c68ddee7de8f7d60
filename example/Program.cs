/*
 * Runs one URL through RegexHelper and SerializeHelper and prints each result. The URL comes from
 * the first argument, or a built-in sample if there is none. It splits the URL into its base and
 * query pairs, prints the domain, fills a Query from the query string, and prints that Query as
 * JSON, as XML and as a "?"-prefixed parameter string.
 */
using System;
using BRIVOVIO.Common.Helpers;

namespace BRIVOVIO.Common.Helpers.Example
{
    /// <summary>
    /// 示例：解析url参数，再把参数填充到对象并序列化输出
    /// </summary>
    public class Program
    {
        public static void Main(string[] args)
        {
            string url = args.Length > 0 ? args[0] : "http://www.example.com/a.aspx?id=5&name=Tom";

            var pairs = RegexHelper.ParseUrl(url, out string baseUrl);
            Console.WriteLine("Base URL: " + baseUrl);
            // ParseUrl with a base-URL output can return null, for example when the URL ends in a
            // bare "?", so the loop is guarded.
            if (pairs != null)
            {
                foreach (string key in pairs.AllKeys)
                {
                    Console.WriteLine("  " + key + " = " + pairs[key]);
                }
            }
            Console.WriteLine("Domain: " + RegexHelper.GetDomain(url));

            // As the tests show, lowercase keys such as id and name fill the Id and Name
            // properties, and "5" is converted to int.
            var query = SerializeHelper.ParamParse<Query>(url);
            Console.WriteLine("JSON: " + SerializeHelper.Serialize(query));
            Console.WriteLine("XML: " + SerializeHelper.SerializeToXml(query));
            Console.WriteLine("Parameters: " + SerializeHelper.FormatFirstParam(query));
        }
    }

    public class Query
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
