// Stand-in for the vendor's unit values (TeltaZo.Power): a distance and an angle with their unit arithmetic.
using System;

namespace TeltaZo.Power
{
    /// <summary>
    /// The units an angle can be given in.
    /// </summary>
    public enum AngleUnits
    {
        Degrees
    }

    /// <summary>
    /// A length in model (universal) units.
    /// </summary>
    [Serializable]
    public struct Distance
    {
        private readonly double m_value;

        public Distance(double value)
        {
            m_value = value;
        }

        /// <summary>
        /// The length in the units it was given in (model units).
        /// </summary>
        public double DistanceInUnits
        {
            get { return m_value; }
        }

        /// <summary>
        /// The length in universal (model) units.
        /// </summary>
        public double InUniversal()
        {
            return m_value;
        }

        public static implicit operator Distance(double value)
        {
            return new Distance(value);
        }

        public override string ToString()
        {
            return m_value.ToString();
        }
    }

    /// <summary>
    /// An angle, kept in radians, remembering the units it was given in.
    /// </summary>
    [Serializable]
    public struct Angle
    {
        private readonly double m_radians;
        private readonly AngleUnits m_units;

        public Angle(AngleUnits units, double value)
        {
            m_units = units;
            m_radians = ToRadians(units, value);
        }

        /// <summary>
        /// The angle in the units it was given in.
        /// </summary>
        public double AngleInUnits
        {
            get { return FromRadians(m_units, m_radians); }
        }

        public double InDegrees()
        {
            return FromRadians(AngleUnits.Degrees, m_radians);
        }

        public override string ToString()
        {
            return AngleInUnits.ToString();
        }

        private static double ToRadians(AngleUnits units, double value)
        {
            switch (units)
            {
                case AngleUnits.Degrees:
                    return value * Math.PI / 180.0;
                default:
                    throw new ArgumentOutOfRangeException("units");
            }
        }

        private static double FromRadians(AngleUnits units, double radians)
        {
            switch (units)
            {
                case AngleUnits.Degrees:
                    return radians * 180.0 / Math.PI;
                default:
                    throw new ArgumentOutOfRangeException("units");
            }
        }
    }
}
