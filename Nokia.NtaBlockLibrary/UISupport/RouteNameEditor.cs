/*
 * Paints a property grid swatch green or red according to the length of the value's text.
 */
using System.Drawing.Design;
using System.ComponentModel;
using System.Drawing;

namespace Nokia.NtaBlockLibrary.UISupport
{
    class RouteNameEditor : UITypeEditor
    {
        static public ushort routeNameLength;

        public override bool GetPaintValueSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override void PaintValue(PaintValueEventArgs pe)
        { 
            // Reset on every paint, so the shared static limit is always 16 here. For example, a
            // 17-character name paints red, a 16-character name paints green, and a null value
            // paints nothing.
            routeNameLength = 16;
            Color colour = Color.Green;

            if (pe.Value != null)
            {
                ushort temp = (ushort)(pe.Value.ToString().Length);
                colour = Color.Green;
                if (temp > routeNameLength)
                    colour = Color.Red;
                else
                    colour = Color.Green;
                SolidBrush brush = new SolidBrush(colour);
                pe.Graphics.FillRectangle(brush, pe.Bounds);
            }
        }
    }
}
