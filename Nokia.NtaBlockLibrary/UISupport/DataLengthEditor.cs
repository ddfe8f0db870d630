using System.Drawing.Design;
using System.ComponentModel;
using System.Drawing;

namespace Nokia.NtaBlockLibrary.UISupport
{
    public class DataLengthEditor : UITypeEditor
    {
        public static ushort dataArrayCount = 0;

        public override bool GetPaintValueSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override void PaintValue(PaintValueEventArgs pe)
        {
            // pe.Value must be a boxed ushort; any other type makes this cast throw
            // InvalidCastException.
            ushort tempval = (ushort)pe.Value;
            Color colorval = Color.Green;

            // Red whenever the value differs from dataArrayCount, which is static and so shared by
            // every editor instance; green only on an exact match.
            if (tempval != dataArrayCount)
                colorval = Color.Red;
            else
                colorval = Color.Green;

            pe.Graphics.FillRectangle(new SolidBrush(colorval), pe.Bounds);
        }
    }
}
