/*
 * xUnit tests for SerializeHelper covering JSON and XML round trips, flat value strings, URL
 * parameter strings, query-string parsing into objects, and filling string properties. Person,
 * Team and Contact are small fixtures. Team combines a list with a nested object, so flattening
 * can be checked in both forms.
 */
using System;
using System.Collections.Generic;
using Xunit;

namespace BRIVOVIO.Common.Helpers.Tests
{
    public class SerializeHelperTests
    {
        /// <summary>
        /// Builds a new Team on each call, with two members and a leader, so no test sees another
        /// test's changes.
        /// </summary>
        private static Team NewTeam()
        {
            return new Team
            {
                Members = new List<Person> { new Person { Name = "A", Age = 1 }, new Person { Name = "B", Age = 2 } },
                Leader = new Person { Name = "C", Age = 3 }
            };
        }

        #region 功能
        [Fact]
        public void Serialize_WritesJsonAndIndentsWhenAsked()
        {
            var p = new Person { Name = "Tom", Age = 5 };
            // The default output is compact and lists properties in declaration order.
            Assert.Equal("{\"Name\":\"Tom\",\"Age\":5}", SerializeHelper.Serialize(p));
            // With isFormat the output is indented, putting each property on its own line with two
            // spaces.
            Assert.Contains("\n  \"Name\": \"Tom\"", SerializeHelper.Serialize(p, isFormat: true));
        }

        [Fact]
        public void Deserialize_ReadsJsonIntoObject()
        {
            var p = SerializeHelper.Deserialize<Person>("{\"Name\":\"Tom\",\"Age\":5}");
            Assert.Equal("Tom", p.Name);
            Assert.Equal(5, p.Age);
        }

        [Fact]
        public void SerializeToXml_WritesDeclarationAndMembers()
        {
            string xml = SerializeHelper.SerializeToXml(new Person { Name = "Tom", Age = 5 });
            // The declaration is followed directly by the root element, and no namespace
            // attributes are written.
            Assert.StartsWith("<?xml version=\"1.0\" encoding=\"utf-8\"?><Person>", xml);
            Assert.Contains("<Name>Tom</Name>", xml);
            Assert.DoesNotContain("xmlns", xml);
        }

        [Fact]
        public void DeserializeXml_ReadsXmlIntoObject()
        {
            var p = SerializeHelper.DeserializeXml<Person>("<Person><Name>Tom</Name><Age>5</Age></Person>");
            Assert.Equal("Tom", p.Name);
            Assert.Equal(5, p.Age);
        }

        [Fact]
        public void SerializeFormat_JoinsValuesFlatteningListsAndNestedObjects()
        {
            // Every value is prefixed by the separator, "|" by default. List items expand in order
            // before the nested Leader, and the null Members in the third case adds nothing.
            Assert.Equal("|A|1|B|2|C|3", SerializeHelper.SerializeFormat(NewTeam()));
            Assert.Equal(",Tom,5", SerializeHelper.SerializeFormat(new Person { Name = "Tom", Age = 5 }, ","));
            Assert.Equal("|C|3", SerializeHelper.SerializeFormat(new Team { Leader = new Person { Name = "C", Age = 3 } }));
        }

        [Fact]
        public void FormatParam_WritesMembersAsUrlParameters()
        {
            var p = new Person { Name = "Tom", Age = 5 };
            // FormatParam prefixes each pair with "&", FormatFirstParam makes the first prefix
            // "?", and FormatTrimFirstParam drops it.
            Assert.Equal("&Name=Tom&Age=5", SerializeHelper.FormatParam(p));
            Assert.Equal("?Name=Tom&Age=5", SerializeHelper.FormatFirstParam(p));
            Assert.Equal("Name=Tom&Age=5", SerializeHelper.FormatTrimFirstParam(p));
            // Values are percent-encoded, with space as %20, & as %26 and = as %3D, so they cannot
            // break the pair structure.
            Assert.Equal("&Name=Tom%20%26%20Jerry%3D&Age=5", SerializeHelper.FormatParam(new Person { Name = "Tom & Jerry=", Age = 5 }));
            // A nested object's members are written under their own names, not prefixed by the
            // parent property.
            Assert.Equal("&Name=C&Age=3", SerializeHelper.FormatParam(new Team { Leader = new Person { Name = "C", Age = 3 } }));
        }

        [Fact]
        public void ParamParse_FillsObjectFromQueryString()
        {
            // Lowercase keys fill PascalCase properties, and the "5" text becomes the int 5.
            var p = SerializeHelper.ParamParse<Person>("a.aspx?name=Tom&age=5");
            Assert.Equal("Tom", p.Name);
            Assert.Equal(5, p.Age);
            // An empty URL still yields a new object rather than null.
            Assert.NotNull(SerializeHelper.ParamParse<Person>(""));
        }

        [Fact]
        public void FillStringWithEmptyProprty_SetsOnlyNullProperties()
        {
            // Only null string properties receive the fill text, so Name keeps "Tom".
            var c = SerializeHelper.FillStringWithEmptyProprty(new Contact { Name = "Tom" }, "-");
            Assert.Equal("Tom", c.Name);
            Assert.Equal("-", c.Phone);
            // Leader is not a string property, so it stays null.
            Assert.Null(SerializeHelper.FillStringWithEmptyProprty(new Team(), "-").Leader);
        }

        [Fact]
        public void FillStringProprty_SetsNamedPropertyOnly()
        {
            // Only the named property is set, and the others keep their values.
            var c = SerializeHelper.FillStringProprty(new Contact { Name = "Tom" }, "Phone", "123");
            Assert.Equal("Tom", c.Name);
            Assert.Equal("123", c.Phone);
        }
        #endregion

        #region 规则
        [Fact]
        public void Serialize_IgnoreNull_DropsNullsAndUsesGivenDateFormat()
        {
            var e = new { Title = (string)null, At = new DateTime(2026, 1, 2, 3, 4, 5) };
            // Under the ignore-null flag the null Title is omitted, and the DateTime uses the
            // given format, which drops the time part.
            Assert.Equal("{\"At\":\"2026-01-02\"}", SerializeHelper.Serialize(e, "yyyy-MM-dd", true));
        }

        [Fact]
        public void Deserialize_Null_ReturnsDefault()
        {
            Assert.Null(SerializeHelper.Deserialize<Person>(null));
        }

        [Fact]
        public void DeserializeXml_OtherRootElement_ThrowsWithInnerException()
        {
            // A mismatched root element surfaces as a plain Exception that carries the underlying
            // error as InnerException. Assert.Throws requires that exact type.
            var ex = Assert.Throws<Exception>(() => SerializeHelper.DeserializeXml<Person>("<Other />"));
            Assert.NotNull(ex.InnerException);
        }

        [Fact]
        public void SerializeToXml_AddHeadZero_HasNoDeclaration()
        {
            // An addHead value of 0 leaves out the XML declaration.
            Assert.StartsWith("<Person>", SerializeHelper.SerializeToXml(new Person { Name = "Tom" }, 0));
        }

        [Fact]
        public void FormatParam_IndexesListItemsFromOneAndLeavesNestedMembersUnprefixed()
        {
            // List items get a 1-based bracketed index after the member name, so the first member
            // becomes Name[1]. Leader's members follow with no index.
            Assert.Equal("&Name[1]=A&Age[1]=1&Name[2]=B&Age[2]=2&Name=C&Age=3", SerializeHelper.FormatParam(NewTeam()));
        }
        #endregion
    }

    public class Person
    {
        public string Name { get; set; }
        public int Age { get; set; }
    }

    public class Team
    {
        public List<Person> Members { get; set; }
        public Person Leader { get; set; }
    }

    public class Contact
    {
        public string Name { get; set; }
        public string Phone { get; set; }
    }
}
