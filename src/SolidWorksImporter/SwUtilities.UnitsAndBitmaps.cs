/*
 * Maps SolidWorks length units onto IwUnits and turns WPF image resources into System.Drawing
 * bitmaps. The BitmapSource overload passes the source's string form to the string overload. That
 * overload resolves the string as a pack URI resource and re-encodes the image as PNG into a
 * memory stream. It then hands back a bitmap that no longer depends on that stream.
 */
using System;
using System.Linq;
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;
using TeltaZo.IwGeometry;
using System.IO;

using System.Windows; using System.Drawing; using System.Windows.Media; using System.Windows.Controls;
using System.Windows.Media.Imaging;

using SolidWorks.Interop.swpublished;

using System.Windows.Interop;

using SolidWorks.Interop.swguid;



namespace SolidWorksImporter
{
    public static partial class SwUtilities
    {
        /// <summary>
        /// Any unit without a case, including new enum values, falls back to meter.
        /// </summary>
        public static IwUnits SwToIwUnits(swLengthUnit_e swUnits)
        {
            switch (swUnits)
            {
                case swLengthUnit_e.swANGSTROM:
                    return IwUnits.angstrom;

                case swLengthUnit_e.swCM:
                    return IwUnits.centimeter;

                case swLengthUnit_e.swFEET:
                    return IwUnits.feet;

                // Feet-and-inches display has no matching unit here, so it maps to the twelve-inch
                // unit.
                case swLengthUnit_e.swFEETINCHES:
                    return IwUnits.twelve_inches;

                case swLengthUnit_e.swINCHES:
                    return IwUnits.inches;

                case swLengthUnit_e.swMETER:
                    return IwUnits.meter;

                case swLengthUnit_e.swMICRON:
                    return IwUnits.micron;

                case swLengthUnit_e.swMIL:
                    return IwUnits.mil;

                case swLengthUnit_e.swMM:
                    return IwUnits.millimeter;

                case swLengthUnit_e.swNANOMETER:
                    return IwUnits.nanometer;

                case swLengthUnit_e.swUIN:
                    return IwUnits.uinch;

                default:
                    return IwUnits.meter;
            }
        }
        public static System.Drawing.Bitmap ToWinFormsBitmapFromString(string bmpString)
        {
            using (var ms = new System.IO.MemoryStream())
            {
                PngBitmapEncoder encoder = new PngBitmapEncoder();

                System.IO.Stream imageStreamSource;
                string bmpStringNew;
                if (bmpString.Contains("pack://")){
                    bmpStringNew = bmpString;
                }
                else{ bmpStringNew = "pack://application:,,,"+bmpString;
                }

                imageStreamSource = System.Windows.Application.GetResourceStream(new Uri(bmpStringNew)).Stream;
                encoder.Frames.Add(BitmapFrame.Create(imageStreamSource));
                encoder.Save(ms);


                // GDI+ needs the source stream to stay open for a bitmap built from it, so the
                // image is copied into a new Bitmap that stays valid after the memory stream is
                // disposed.
                using (var bitmap = new System.Drawing.Bitmap(ms))
                { return new System.Drawing.Bitmap(bitmap); }
            }
        }

        public static System.Drawing.Bitmap ToWinFormsBitmapFromBitmapSource(BitmapSource bmpSource)
        {
            // This works only when the source's string form is the resource URI it was loaded
            // from.
            string fileString = ((BitmapSource)bmpSource).ToString();
            
            return ToWinFormsBitmapFromString(fileString);
        }

        static bool m_needToResetRollback = false;
    }
}
