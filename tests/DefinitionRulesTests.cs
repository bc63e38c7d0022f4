using System;
using System.Collections.Generic;
using TelraRix.Definition;
using TelraRix.Extension;
using Xunit;

namespace TelraRix.Tests
{
    // Version and definition rules of TelraRix.Definition: Version2, DefinitionBase.IsValid,
    // Discount.IsValid, Extensions and StringExtensions.
    public class DefinitionRulesTests
    {
        /// <summary>
        /// A type name may follow the numbers with or without a space and in either case ("Beta",
        /// "alpha"). No type gives Unknown and prints as bare numbers, while an unknown type name
        /// throws ArgumentException.
        /// </summary>
        [Fact]
        public void VersionTextIsParsedWithOrWithoutItsType()
        {
            var beta = new Version2("1.2.3 Beta");
            Assert.Equal(new Version(1, 2, 3), beta.Version);
            Assert.Equal(VersionTypes.Beta, beta.VersionType);
            Assert.Equal("1.2.3 Beta", beta.ToString());
            Assert.Equal(VersionTypes.Alpha, new Version2("1.2.3alpha").VersionType);

            var plain = new Version2("4.5.6");
            Assert.Equal(VersionTypes.Unknown, plain.VersionType);
            Assert.Equal("4.5.6", plain.ToString());

            Assert.Throws<ArgumentException>(() => new Version2("1.2.3 Gamma"));
        }

        [Fact]
        public void DefinitionVersionsSurviveXmlThroughVersionString()
        {
            // The Beta type must come back after the XML round trip, not only the numbers.
            var format = new FormatEnding { Format = "720p", Version = new Version2(2, 0, 1, VersionTypes.Beta), MinimumTRVersion = new Version2(3, 1, 0) };

            FormatEnding read = format.SerializeToString().DeserializeFromString<FormatEnding>();

            Assert.Equal(new Version(2, 0, 1), read.Version.Version);
            Assert.Equal(VersionTypes.Beta, read.Version.VersionType);
            Assert.Equal(new Version(3, 1, 0), read.MinimumTRVersion.Version);
        }

        [Fact]
        public void VersionsCompareByNumberAndIgnoreTypeAndRevision()
        {
            Assert.True(new Version2(1, 2, 3) < new Version2(1, 10, 0));
            Assert.True(new Version2(2, 0, 0) > new Version2(1, 99, 99));
            Assert.True(new Version2(1, 2, 3, VersionTypes.Beta) == new Version2(1, 2, 3, VersionTypes.Stable));
            Assert.False(new Version2(1, 2, 3) != new Version2(1, 2, 3));
            Assert.True(new Version2(1, 2, 3) <= new Version2(1, 2, 3) && new Version2(1, 2, 3) >= new Version2(1, 2, 3));

            // The operators compare major, minor and build only, so revisions 4 and 9 are equal
            // under ==. IsEqual also compares the revision.
            Version2 revision4 = new Version2("1.2.3.4"), revision9 = new Version2("1.2.3.9");
            Assert.True(revision4 == revision9);
            Assert.False(Version2.IsEqual(revision4, revision9));
            Assert.True(Version2.IsEqual(revision4, new Version2("1.2.3.4")));

            // Text without a build number compares as build 0.
            Assert.True(new Version2("1.2") < new Version2("1.3"));
            Assert.True(new Version2("1.2") == new Version2(1, 2, 0));
        }

        [Fact]
        public void NullVersionsCompareWithoutThrowing()
        {
            // If one side is null, <, > and >= give false and != gives true. Only null <= null and
            // null == null give true.
            Version2 none = null, some = new Version2(1, 0, 0);
            Assert.False(none < some);
            Assert.False(some > none);
            Assert.True(none <= null);
            Assert.False(some >= none);
            Assert.True(none == null);
            Assert.False(some == none);
            Assert.True(some != none);
        }

        [Fact]
        public void DefinitionIsValidUntilDeprecatedOrAboveTheProgramVersion()
        {
            // A definition is valid while its deprecation date is unset or still ahead, and its
            // MinimumTRVersion is no higher than the program's. The Stable type on an equal
            // version does not block it.
            Version2 program = new Version2(2, 0, 0);
            Assert.True(new DefinitionBase().IsValid(program));
            Assert.True(new DefinitionBase { DeprecatedDate = DateTime.Now.AddDays(1) }.IsValid(program));
            Assert.False(new DefinitionBase { DeprecatedDate = DateTime.Now.AddDays(-1) }.IsValid(program));
            Assert.False(new DefinitionBase { MinimumTRVersion = new Version2(2, 0, 1) }.IsValid(program));
            Assert.True(new DefinitionBase { MinimumTRVersion = new Version2(2, 0, 0, VersionTypes.Stable) }.IsValid(program));
        }

        // A purchase rule: only its refusals are checked.
        [Fact]
        public void DiscountOutsideItsWindowIsRefused()
        {
            Assert.False(new Discount { DeprecatedDate = DateTime.Now.AddMinutes(-1) }.IsValid);
            Assert.False(new Discount { StartDate = DateTime.Now.AddDays(1) }.IsValid);
        }

        [Fact]
        public void KeyValueListRoundTripsThroughItsText()
        {
            // The repeated "host" key keeps its first value ("site.test"), so 4 pairs give 3
            // entries. Spaces inside values survive. An empty list gives null text, and null text
            // gives a null dictionary.
            var list = new List<KVP<string, string>>
            {
                new KVP<string, string>("host", "site.test"), new KVP<string, string>("name", "two words"), new KVP<string, string>("host", "other"),
                new KVP<string, string>("id", "8194 8195"),
            };

            Dictionary<string, string> read = list.ToListString().ToDictionary();

            Assert.Equal(3, read.Count);
            Assert.Equal("site.test", read["host"]);
            Assert.Equal("two words", read["name"]);
            Assert.Equal("8194 8195", read["id"]);
            Assert.Null(new List<KVP<string, string>>().ToListString());
            Assert.Null(((string)null).ToDictionary());
        }
    }
}
