// Stand-in for the SystemDesk host: data types, scalings and conversions of its system model.
using System.Collections.Generic;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;
using torneTec.SystemDesk.Entities.EntityFoundation.TypedElements;

namespace torneTec.SystemDesk.Entities.SoftwareSystems.Datatype
{
    /// <summary>
    /// Base type of a data type.
    /// </summary>
    public enum BaseTypeEnum
    {
        Boolean,
        Int8,
        Uint8,
        Int16,
        Uint16,
        Int32,
        Uint32,
        Uint64
    }

    /// <summary>
    /// A data type with base type, range and scaling.
    /// </summary>
    public class DataTypeValue : BaseElement
    {
        internal DataTypeValue(BaseElement owner)
            : base(owner)
        {
        }

        public BaseTypeEnum BaseType { get; set; }

        public Limit MinValue { get; private set; }

        public Limit MaxValue { get; private set; }

        public ScalingValue Scaling { get; private set; }

        public ElementCheckResult TrySetMinValue(Limit minValue)
        {
            MinValue = minValue;
            return ElementCheckResult.Ok;
        }

        public ElementCheckResult TrySetMaxValue(Limit maxValue)
        {
            MaxValue = maxValue;
            return ElementCheckResult.Ok;
        }

        public ScalingValue SetNewScaling()
        {
            Scaling?.Remove();
            Scaling = new ScalingValue(this);
            return Scaling;
        }
    }

    /// <summary>
    /// A scaling: the conversion from internal to physical values and the unit.
    /// </summary>
    public class ScalingValue : BaseElement
    {
        internal ScalingValue(BaseElement owner)
            : base(owner)
        {
        }

        public Conversion InternalToPhysConversion { get; private set; }

        public string Unit { get; private set; }

        public ElementCheckResult TrySetInternalToPhysConversion(Conversion conversion)
        {
            InternalToPhysConversion = conversion;
            return ElementCheckResult.Ok;
        }

        public void SetNewUnit(string unit)
        {
            Unit = unit;
        }
    }

    /// <summary>
    /// A conversion from internal to physical values.
    /// </summary>
    public abstract class Conversion
    {
        protected Conversion(ScalingValue scaling)
        {
        }
    }

    /// <summary>
    /// physical = internal * Lsb + Offset.
    /// </summary>
    public class LinearConversion : Conversion
    {
        public LinearConversion(ScalingValue scaling)
            : base(scaling)
        {
        }

        public double Lsb { get; set; }

        public double Offset { get; set; }
    }

    /// <summary>
    /// physical = (n0 + n1 * x + n2 * x^2) / (d0 + d1 * x + d2 * x^2).
    /// </summary>
    public class RationalConversion : Conversion
    {
        public RationalConversion(ScalingValue scaling)
            : base(scaling)
        {
        }

        public double[] Numerator { get; private set; } = new double[0];

        public double[] Denominator { get; private set; } = new double[0];

        public void SetRational(double n0, double d0, double n1, double d1, double n2, double d2)
        {
            Numerator = new[] { n0, n1, n2 };
            Denominator = new[] { d0, d1, d2 };
        }
    }

    /// <summary>
    /// A label for an internal value.
    /// </summary>
    public class SymbolValuePair
    {
        public string Label { get; set; }

        public double InternalPhysicalValue { get; set; }
    }

    /// <summary>
    /// A table of labels for internal values.
    /// </summary>
    public class SymbolicConversion : Conversion
    {
        public SymbolicConversion(ScalingValue scaling)
            : base(scaling)
        {
        }

        public List<SymbolValuePair> SymbolValuePairs { get; } = new List<SymbolValuePair>();

        public SymbolValuePair AddNewSymbolValuePair()
        {
            var pair = new SymbolValuePair();
            SymbolValuePairs.Add(pair);
            return pair;
        }
    }

    /// <summary>
    /// A linear conversion combined with a table of labels.
    /// </summary>
    public class LinearAndSymbolicConversion : Conversion
    {
        public LinearAndSymbolicConversion(ScalingValue scaling)
            : base(scaling)
        {
            LinearScale = new LinearConversion(scaling);
            SymbolicScale = new SymbolicConversion(scaling);
        }

        public LinearConversion LinearScale { get; }

        public SymbolicConversion SymbolicScale { get; }
    }

    /// <summary>
    /// A rational conversion combined with a table of labels.
    /// </summary>
    public class RationalAndSymbolicConversion : Conversion
    {
        public RationalAndSymbolicConversion(ScalingValue scaling)
            : base(scaling)
        {
            RationalScale = new RationalConversion(scaling);
            SymbolicScale = new SymbolicConversion(scaling);
        }

        public RationalConversion RationalScale { get; }

        public SymbolicConversion SymbolicScale { get; }
    }
}
