/*
 * Converts between Q8 levels and dBm text for the property grid. ConvertFrom chooses the result
 * from the edited property's type: a short array split on ';', null for blank text on a short?, or
 * else a single short. ConvertTo reverses this and joins array items with "; ". Each value goes
 * through ToQ8 or ToDbm with the caller's culture.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Nokia.NtaBlockLibrary.Utility;

namespace Nokia.NtaBlockLibrary.UISupport
{
    /// <summary>
    /// Shows a Q8 level (1/256 dBm/bit) as dBm and turns typed dBm back into Q8.
    /// Serves short, short? and short[] properties; array items are separated by ';'.
    /// </summary>
    public class Q8dBmTypeConverter : TypeConverter
    {
        private const char Separator = ';';

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string text = value as string;
            if (text == null)
            {
                return base.ConvertFrom(context, culture, value);
            }

            Type type = context != null && context.PropertyDescriptor != null ? context.PropertyDescriptor.PropertyType : null;
            // Without a context the property type is unknown, so a ';' in the text is enough to
            // choose array parsing: "-60;-50" yields a short[] of two values.
            if (type == typeof(short[]) || (type == null && text.IndexOf(Separator) >= 0))
            {
                // RemoveEmptyEntries drops empty pieces, so "-60;;-50;" still gives two items and
                // an empty string gives an empty array.
                return text.Split(new[] { Separator }, StringSplitOptions.RemoveEmptyEntries)
                           .Select(item => ToQ8(item, culture)).ToArray();
            }
            // Only a short? accepts blank text; for a plain short, blank text reaches double.Parse
            // and throws.
            if (type == typeof(short?) && text.Trim().Length == 0)
            {
                return null;
            }
            return ToQ8(text, culture);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType != typeof(string))
            {
                return base.ConvertTo(context, culture, value, destinationType);
            }

            short[] levels = value as short[];
            if (levels != null)
            {
                return string.Join(Separator + " ", levels.Select(level => ToDbm(level, culture)).ToArray());
            }
            if (value is short)
            {
                return ToDbm((short)value, culture);
            }
            // Null becomes an empty string, which matches the blank-to-null rule for short? on the
            // way back in.
            return value == null ? string.Empty : base.ConvertTo(context, culture, value, destinationType);
        }

        private static string ToDbm(short level, CultureInfo culture)
        {
            return NumberConversions.ConvertQ8ToDouble(level).ToString(culture);
        }

        private static short ToQ8(string text, CultureInfo culture)
        {
            // A "dBm" unit, as in "-60 dBm", is stripped before parsing, and the culture decides
            // the decimal separator.
            double dBm = double.Parse(text.Replace("dBm", string.Empty).Trim(), NumberStyles.Float, culture);
            // The bounds are -32768/256 and 32767/256, the span a short can hold in Q8.
            RangeChecker.Check(dBm, -128.0, 127.99609375);
            return dBm.ToQ8();
        }
    }
}
