namespace PELMEDEX.Windows.Forms
{
    /// <summary>
    /// The kind of number a numeric text box accepts; <see cref="NumericTextBoxValidatorFactory"/>
    /// creates the validator for each.
    /// </summary>
    public enum NumericTextBoxMode
    {
        Integer,
        PositiveInteger,
        NegativeInteger,
        Long,
        PositiveLong,
        NegativeLong,
        Float,
        PositiveFloat,
        NegativeFloat,
        Double,
        PositiveDouble,
        NegativeDouble
    }
}
