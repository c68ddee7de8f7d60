/*
 * Converts objects to and from text: JSON through Json.NET, XML through XmlSerializer, and, by
 * reflecting over public instance properties, a delimiter-joined value string and URL query
 * parameters. The reflection walkers recurse into nested objects and into list-like values through
 * their Count and Item members. ParamParse reverses the query format by handing the string to
 * RegexHelper.ParseUrl, turning the pairs into a dictionary and round-tripping it through
 * Serialize and Deserialize. Two further helpers write a given string into string properties of an
 * object by reflection. No method keeps state between calls.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace BRIVOVIO.Common.Helpers
{
    /// <summary>
    /// 序列化操作类
    /// </summary>
    public class SerializeHelper
    {
        #region Json序列化操作
        
        /// <summary>
        /// 将对象序列化为json字符串
        /// </summary>
        /// <typeparam name="TEntity"></typeparam>
        /// <param name="entity"></param>
        /// <param name="dateTimeFormats">日期格式</param>
        /// <param name="IsIgnoreNull">是否忽略空值</param>
        /// <param name="isFormat">是否缩进格式化</param>
        /// <returns></returns>
        public static string Serialize<TEntity>(
            TEntity entity,
            string dateTimeFormats = "yyyy-MM-dd HH:mm:ss",
            bool IsIgnoreNull = false, bool isFormat=false)
        {
            JsonSerializerSettings setting = new JsonSerializerSettings();

            // Null members are written as null unless IsIgnoreNull is set, in which case they are
            // left out of the output.
            setting.NullValueHandling = IsIgnoreNull ? NullValueHandling.Ignore : NullValueHandling.Include;  
            // DateFormatString applies to every date in the graph, so with the default a DateTime
            // is written as year-month-day hour:minute:second with no zone information.
            setting.DateFormatString = dateTimeFormats;
            Newtonsoft.Json.Formatting s = isFormat ? Newtonsoft.Json.Formatting.Indented : Newtonsoft.Json.Formatting.None;

            return JsonConvert.SerializeObject(entity, s, setting);

        }

        /// <summary>
        /// 将Json字符串反序列化为对象
        /// </summary>
        /// <typeparam name="TEntity"></typeparam>
        /// <param name="jsonString"></param>
        /// <returns></returns>
        public static TEntity Deserialize<TEntity>(string jsonString)
        {
            if (jsonString == null)
            {
                // A null string gives default(TEntity), which is null for classes and zero values
                // for structs; any other input is passed straight to Json.NET.
                return default(TEntity);
            }
            return JsonConvert.DeserializeObject<TEntity>(jsonString);

        }

        #endregion

        #region Xml序列化操作

        public static string SerializeToXml<T>(T t, int addHead = 1)
        {
            // The serializer is built from the runtime type, not T, so a derived object is written
            // with its own members; a null t throws here.
            XmlSerializer mySerializer = new XmlSerializer(t.GetType());
            MemoryStream ms = new MemoryStream();
            XmlWriterSettings xsets = new XmlWriterSettings()
            {
                Indent = true,//是否启动换行缩进
                OmitXmlDeclaration = true,//是否省略XML声明
                Encoding = Encoding.UTF8,
            };

            using (XmlWriter sw = XmlWriter.Create(ms, xsets))
            {
                XmlSerializerNamespaces sns = new XmlSerializerNamespaces(new XmlQualifiedName[] { new XmlQualifiedName(string.Empty, "aa") });
                // Mapping the empty prefix to the empty namespace stops XmlSerializer from adding
                // its xsi and xsd namespace declarations to the root element.
                sns.Add("", "");//移除命名空间的默认值。尽量在序列化表头时执行这一步

                mySerializer.Serialize(sw, t, sns);
                // The stream is rewound so doc.Load reads the serialized XML from its start.
                ms.Position = 0;

                XmlDocument doc = new XmlDocument();
                doc.Load(ms);

                //增加表头
                if (addHead == 1)
                {
                    // The writer omits the declaration, so only addHead equal to 1 adds one; any
                    // other value returns the bare root element.
                    XmlDeclaration xdl = doc.CreateXmlDeclaration("1.0", "utf-8", null);
                    doc.InsertBefore(xdl, doc.DocumentElement);
                }

                return doc.OuterXml;
            }
        }

        /// <summary>
        /// xml反序列化成实体类型
        /// </summary>
        /// <param name="xml">xml字符串</param>
        public static T DeserializeXml<T>(string xml) where T : class
        {
            try
            {
                using (StringReader sr = new StringReader(xml))
                {
                    XmlSerializer xmldes = new XmlSerializer(typeof(T));
                    return xmldes.Deserialize(sr) as T;
                }
            }
            catch (Exception ex)
            {
                // Every failure, including malformed XML or a root element that does not match T,
                // comes out as a plain Exception with the serializer's error as InnerException.
                throw new Exception("将XML转换成实体对象异常", ex);
            }
        }

        #endregion


        #region 格式化序列化操作

        /// <summary>
        /// 序列化格式化转换
        /// </summary>
        public static string SerializeFormat<T>(T t, string formatString = "|")
        {
            // A null object yields an empty string, and each nested call appends to s, so the
            // whole object graph flattens into one string.
            string s = string.Empty;
            if (t != null)
            {
                var properties = t.GetType().GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
                foreach (var property in properties)
                {
                    var type = property.PropertyType;
                    var subObj = property.GetValue(t, null);
                    // Enums, DateTime and Nullable properties count as value types here; a null
                    // string or empty Nullable adds the delimiter with nothing after it.
                    if (type.IsValueType || type.Name.StartsWith("String"))
                    {
                        // For an object with Id 1, Name "x" and a List of two items each with Code
                        // 7, the result is "|1|x|7|7", in the order GetProperties returns.
                        s = s + formatString + subObj?.ToString();
                    }
                    else if (subObj != null && (type.IsGenericType || type.Name.StartsWith("List")))
                    {
                        // Any generic type, including Nullable or Dictionary, takes this branch
                        // and relies on Count and an int indexer named Item; a null list takes
                        // the branch below and writes nothing.
                        Type typeSub = subObj.GetType();
                        // Count is read by reflection and each element is fetched through the Item
                        // indexer with an int argument, then flattened by the same recursion.
                        int c = Convert.ToInt32(typeSub.GetProperty("Count").GetValue(subObj, null));
                        for (int i = 0; i < c; i++)
                        {
                            var propertyInfo = typeSub.GetProperty("Item");
                            s += SerializeFormat(propertyInfo.GetValue(subObj, new object[] { i }), formatString);
                        }
                    }
                    else
                    {
                        // Other reference types are flattened in place; a null one contributes
                        // nothing because the recursive call returns an empty string.
                        s += SerializeFormat(subObj, formatString);
                    }
                }
            }
            return s;
        }

       
        /// <summary>
        /// 将对象的属性格式化为url参数
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="t"></param>
        /// <param name="formatString"></param>
        /// <returns></returns>
        public static string FormatParam<T>(T t, string formatString = "&{0}={1}")
        {
            string s = string.Empty;
            if (t != null)
            {
                var properties = t.GetType().GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
                foreach (var property in properties)
                {
                    // The key is the property's own name, so members of nested and listed objects
                    // appear under their own names with no prefix from the containing property.
                    string name = property.Name;
                    var type = property.PropertyType;
                    var subObj = property.GetValue(t, null);
                    if (type.IsValueType || type.Name.StartsWith("String"))
                    {
                        // Values are URL-encoded, and a null string becomes an empty value,
                        // as in "&name=".
                        s += string.Format(formatString, name, Uri.EscapeDataString(Convert.ToString(subObj)));
                    }
                    else if (subObj != null && (type.IsGenericType || type.Name.StartsWith("List")))
                    {
                        Type typeSub = subObj.GetType();
                        int c = Convert.ToInt32(typeSub.GetProperty("Count").GetValue(subObj, null));
                        for (int i = 0; i < c; i++)
                        {
                            var propertyInfo = typeSub.GetProperty("Item");
                            // List elements use a fixed pattern with a 1-based index, so two items
                            // whose property is Code give "&Code[1]=a&Code[2]=b", and this pattern
                            // replaces formatString for everything beneath them.
                            s += FormatParam(propertyInfo.GetValue(subObj, new object[] { i }), @"&{0}[" + (i + 1) + "]={1}");
                        }
                    }
                    else
                    {
                        // A nested object's properties join the same level using formatString; a
                        // null one adds nothing.
                        s += FormatParam(subObj, formatString);
                    }
                }
            }
            return s;

        }

        /// <summary>
        /// 格式化为第一个参数开头，如？age=a
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="t"></param>
        /// <returns></returns>
        public static string FormatFirstParam<T>(T t)
        {
            // An object with no properties gives just "?".
            return "?" + FormatTrimFirstParam<T>(t);
        }

        /// <summary>
        /// 格式化获得参数，第一个参数不是&开头，如age=a
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="t"></param>
        /// <returns></returns>
        public static string FormatTrimFirstParam<T>(T t)
        {
            // TrimStart removes every leading '&', turning "&Age=3&Name=a" into "Age=3&Name=a".
            return FormatParam(t, @"&{0}={1}").TrimStart('&');
        }

        #endregion

        #region 参数解析序列化操作

        /// <summary>
        /// URL参数序列化为对象
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="parseData"></param>
        /// <returns></returns>
        public static T ParamParse<T>( string parseData)
        {
            // ParseUrl returns null for an empty input, which gives an object with no members
            // set. Keys come back lowercased, so mapping onto members relies on Json.NET's
            // case-insensitive matching.
            var nvc = RegexHelper.ParseUrl(parseData) ?? new System.Collections.Specialized.NameValueCollection();
            // NameValueCollection keys are unique, so ToDictionary cannot hit a duplicate; a
            // repeated parameter arrives as one comma-joined value such as "1,2".
            var dic = nvc.AllKeys.ToDictionary(k => k, k => nvc[k]);
            // For "?id=5&name=x" this builds {"id":"5","name":"x"}, and Json.NET then converts "5"
            // into a numeric Id member if T declares one.
            string tStr = Serialize(dic);
            return Deserialize<T>(tStr);
        }

        #endregion

        /// <summary>
        /// 填充具有空值的属性值
        /// </summary>
        /// <returns></returns>
        public static T FillStringWithEmptyProprty<T>(T t, string fillInfo)
        {
            // GetProperties with no flags returns public static properties as well as instance
            // ones.
            var properties = t.GetType().GetProperties();
            foreach (var propertyInfo in properties)
            {
                if (propertyInfo.PropertyType == typeof(string) && propertyInfo.GetValue(t) == null)
                {
                    // Only null string properties are set; null properties of other types stay
                    // null.
                    propertyInfo.SetValue(t, fillInfo, null);
                }
            }
            // For a class, the caller's instance is changed in place and the same reference is
            // returned.
            return t;

        }

        /// <summary>
        /// Writes fillInfo into every public property whose name equals vName exactly, with case
        /// counted; no match leaves t unchanged, and a property whose type cannot hold a string
        /// makes SetValue throw.
        /// </summary>
        public static T FillStringProprty<T>(T t,string vName, string fillInfo)
        {
            var properties = t.GetType().GetProperties();
            foreach (var propertyInfo in properties)
            {
                if(propertyInfo.Name == vName)
                {
                    propertyInfo.SetValue(t, fillInfo, null);
                }
                
            }
            return t;

        }

      
    }
}
