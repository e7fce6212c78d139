/*
 * Reinterprets a double's eight bytes as two 32-bit integers and back by overlaying fields in an
 * explicit-layout struct, so Unpack followed by Pack returns the same bit pattern.
 */
using System;

namespace SolidWorksImporter
{
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Explicit)]
    public struct DoubleIntConv
    {
        [System.Runtime.InteropServices.FieldOffset(0)]
        private Int32 m_Int1;
        /// <summary>
        /// Bytes 4 to 7; which int holds the high half depends on machine byte order.
        /// </summary>
        [System.Runtime.InteropServices.FieldOffset(4)]
        private Int32 m_Int2;
        [System.Runtime.InteropServices.FieldOffset(0)]
        private double m_Double;

        private DoubleIntConv(double dValue)
        {
            // m_Double is assigned last so its bytes overwrite the zeroed ints.
            m_Int1 = 0; m_Int2 = 0; m_Double = dValue;
        }
        private DoubleIntConv(Int32 iValue1, Int32 iValue2)
        {
            // The ints come after the zero double, so they survive as the stored bits.
            m_Double = 0.0; m_Int1 = iValue1; m_Int2 = iValue2;
        }
        static public void Unpack(double dIn, out Int32 iOut1, out Int32 iOut2)
        {
            DoubleIntConv conv = new DoubleIntConv(dIn);
            iOut1 = conv.m_Int1;
            iOut2 = conv.m_Int2;
        }

        static public void Pack(Int32 iIn1, Int32 iIn2, out double dOut)
        {
            DoubleIntConv conv = new DoubleIntConv(iIn1, iIn2);
            dOut = conv.m_Double;
        }
    }
}
