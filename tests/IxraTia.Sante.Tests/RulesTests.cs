/*
 * Pins, with tables of accepted and rejected inputs, the validation and formatting rules of
 * StringHelper and two value converters.
 */
using IxraTia.Sante.Helpers;
using IxraTia.Sante.ValueConverters;
using Xunit;

namespace IxraTia.Sante.Tests
{
    public class RulesTests
    {
        /// <summary>
        /// A postal code must be five or six characters, all digits; "75O08" fails because of the
        /// letter O.
        /// </summary>
        [Theory]
        [InlineData("75008", true)]
        [InlineData("750081", true)]
        [InlineData("7500", false)]
        [InlineData("75O08", false)]
        public void ZipCodeHasFiveOrSixDigits(string zip, bool valid)
        {
            Assert.Equal(valid, StringHelper.IsValidCodePostalFormat(zip));
        }

        /// <summary>
        /// An empty phone is accepted, and spaces, dots, dashes and a +33 prefix are allowed. A
        /// number without the leading 0 or +, a short one with a doubled space, and one with
        /// letters are rejected.
        /// </summary>
        [Theory]
        [InlineData("", true)]
        [InlineData("0612345678", true)]
        [InlineData("+33 6 12 34 56 78", true)]
        [InlineData("06-12.34 56 78", true)]
        [InlineData("612345678", false)]
        [InlineData("06 12  34", false)]
        [InlineData("06 12 ab", false)]
        public void PhoneIsOptionalAndStartsWithZeroOrPlus(string phone, bool valid)
        {
            Assert.Equal(valid, StringHelper.IsValidTelFormat(phone));
        }

        /// <summary>
        /// Only a bare address passes; a display-name form, an empty string and null all return
        /// false.
        /// </summary>
        [Theory]
        [InlineData("alice@example.com", true)]
        [InlineData("Alice <alice@example.com>", false)]
        [InlineData("", false)]
        [InlineData(null, false)]
        public void EmailIsABareAddress(string email, bool valid)
        {
            Assert.Equal(valid, StringHelper.IsValidEmail(email));
        }

        /// <summary>
        /// Phone digits come out in spaced pairs, and the IBAN in groups of four with a final group
        /// of three. CamelCase keeps only the first letter of each space-separated word upper-case,
        /// so "PIERRE" after the hyphen stays lower. A double space collapses and leaves a trailing
        /// space.
        /// </summary>
        [Fact]
        public void FormattersGroupDigits()
        {
            Assert.Equal("06 12 34 56 78", StringHelper.TelephoneFormat("06.12.34.56.78"));
            Assert.Equal("FR76 3000 6000 0112 3456 7890 189", StringHelper.IBANFormat("FR7630006000011234567890189"));
            Assert.Equal("Janvier", "JANVIER".CamelCase());
            Assert.Equal("Jean-pierre Du Pont ", "JEAN-PIERRE  DU PONT".CamelCase());
        }

        /// <summary>
        /// Null and empty strings both count as absent text, giving false.
        /// </summary>
        [Fact]
        public void ConvertersShowTextOnlyWhenPresentAndInvertFlags()
        {
            var visibility = new EmptyStringToVisibilityConverter();
            Assert.Equal(false, visibility.Convert(null, typeof(bool), null, null));
            Assert.Equal(false, visibility.Convert("", typeof(bool), null, null));
            Assert.Equal(true, visibility.Convert("01 23", typeof(bool), null, null));

            var inverted = new InvertedBoolConverter();
            Assert.Equal(false, inverted.Convert(true, typeof(bool), null, null));
            Assert.Equal(true, inverted.Convert(false, typeof(bool), null, null));
        }
    }
}
