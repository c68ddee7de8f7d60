/*
 * xUnit tests that pin RegexHelper's observable behaviour. The first region checks ordinary
 * results: parenthesis removal, extracting and counting Chinese characters, reading query pairs
 * and reading the domain. The second region pins the edge rules: null for empty input, lowercased
 * keys, comma-joined repeats, skipped empty values, a trailing "?", a query with no pairs, and a
 * URL with no scheme.
 */
using Xunit;

namespace BRIVOVIO.Common.Helpers.Tests
{
    public class RegexHelperTests
    {
        #region 功能
        [Fact]
        public void RemoveParentheses_DropsAsciiAndFullWidthPairsWithContent()
        {
            // ASCII and full-width parentheses are handled by separate methods, and each removes
            // the pair together with its content without leaving a gap.
            Assert.Equal("北京区", RegexHelper.RemoveParenthesesWithContent("北京(朝阳)区"));
            Assert.Equal("北京区", RegexHelper.RemoveChineseParenthesesWithContent("北京（朝阳）区"));
        }

        [Fact]
        public void HaveChinese_KeepsOnlyChineseCharacters()
        {
            // Latin letters, digits and punctuation are dropped, while Chinese characters keep
            // their order.
            Assert.Equal("中文", RegexHelper.HaveChinese("a1中,文b"));
        }

        [Fact]
        public void GetHanNumFromString_CountsChineseCharacters()
        {
            // The six-character input holds two Chinese characters, so the count is 2.
            Assert.Equal(2, RegexHelper.GetHanNumFromString("a中b文c1"));
        }

        [Fact]
        public void ParseUrl_ReadsPairsWithDefaultOrGivenSeparator()
        {
            // With no separator given, "&" splits the pairs, and the base URL before "?" does not
            // become part of the first key.
            var nvc = RegexHelper.ParseUrl("http://www.example.com/a.aspx?id=5&name=Tom");
            Assert.Equal("5", nvc["id"]);
            Assert.Equal("Tom", nvc["name"]);

            // A string with no "?" is parsed entirely as pairs, and ";" yields two entries.
            nvc = RegexHelper.ParseUrl("id=5;name=Tom", ";");
            Assert.Equal(2, nvc.Count);
            Assert.Equal("Tom", nvc["name"]);
        }

        [Fact]
        public void ParseUrlWithBaseUrl_SplitsBaseAndPairsSkippingEmptyValues()
        {
            // "name=" has an empty value, so only id remains, and baseUrl is everything before
            // "?".
            var nvc = RegexHelper.ParseUrl("http://www.example.com/a.aspx?id=5&name=", out string baseUrl);
            Assert.Equal("http://www.example.com/a.aspx", baseUrl);
            Assert.Single(nvc);
            Assert.Equal("5", nvc["id"]);
        }

        [Fact]
        public void GetDomain_ReturnsHostOfHttpAndHttpsUrls()
        {
            Assert.Equal("www.example.com", RegexHelper.GetDomain("http://www.example.com/a.aspx"));
            // The scheme matches regardless of case, and the port is not part of the returned
            // host.
            Assert.Equal("www.example.com", RegexHelper.GetDomain("HTTPS://www.example.com:8080/a"));
        }
        #endregion

        #region 规则
        [Fact]
        public void ParseUrl_EmptyUrl_ReturnsNull()
        {
            Assert.Null(RegexHelper.ParseUrl(""));
        }

        [Fact]
        public void ParseUrl_LowercasesKeys()
        {
            // NameValueCollection looks keys up case-insensitively, so the stored key is compared.
            Assert.Equal(new[] { "id" }, RegexHelper.ParseUrl("ID=5").AllKeys);
        }

        [Fact]
        public void ParseUrl_RepeatedKey_JoinsValuesWithComma()
        {
            // Both values stay under one key, and NameValueCollection returns them joined with a
            // comma.
            Assert.Equal("1,2", RegexHelper.ParseUrl("id=1&id=2")["id"]);
        }

        [Fact]
        public void ParseUrl_EmptyValue_IsSkipped()
        {
            var nvc = RegexHelper.ParseUrl("a=&b=2");
            Assert.Equal(new[] { "b" }, nvc.AllKeys);
        }

        [Fact]
        public void ParseUrlWithBaseUrl_TrailingQuestionMark_ReturnsNullAndSetsBaseUrl()
        {
            // The base URL is still written out even though the result is null.
            Assert.Null(RegexHelper.ParseUrl("a.aspx?", out string baseUrl));
            Assert.Equal("a.aspx", baseUrl);
        }

        [Fact]
        public void ParseUrlWithBaseUrl_NoPairs_ReturnsEmptyCollection()
        {
            // "foo" has no "=", so no pair is read, yet an empty non-null collection comes back,
            // unlike the trailing-"?" case.
            var nvc = RegexHelper.ParseUrl("a.aspx?foo", out string baseUrl);
            Assert.NotNull(nvc);
            Assert.Empty(nvc);
        }

        [Fact]
        public void GetDomain_NoScheme_ReturnsEmpty()
        {
            // Without an http or https scheme the result is an empty string, not null.
            Assert.Equal("", RegexHelper.GetDomain("www.example.com/a.aspx"));
        }
        #endregion
    }
}
