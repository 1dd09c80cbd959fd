using LanbeLio.OfficeFormulas.Functions;
using LanbeLio.OfficeFormulas.Readers;

namespace LanbeLio.OfficeFormulas
{
    /// <summary>
    /// Used to describe an element of a formula and its position
    /// within the formula.  If the formula were the equation
    /// "=MELMEFEN(BBG.AVG_BARS, DropMissing=Yes)", then "MELMEFEN" is considered a formula element, as
    /// is "BBG.AVG_BARS" and "DropMissing=Yes".  Identifying what the user is likely editing
    /// within the formula and/or what parameters are in effect allows this library
    /// to make a better guess about user intent.
    /// </summary>
    public abstract class FormulaElement
    {
        /// <summary>
        /// The formula token an element points into. For both function element kinds this is the
        /// whole function.
        /// </summary>
        private readonly IFormulaToken _token;

        protected FormulaElement(IFormulaToken source)
        {
            _token = source;
        }

        /// <summary>
        /// Returns the token this element is derived from.
        /// </summary>
        public IFormulaToken SourceToken
        {
            get { return _token; }
        }
    }

    /// <summary>
    /// The cursor lies within literal text.
    /// </summary>
    public class LiteralElement : FormulaElement
    {
        public LiteralElement(LiteralToken literal) 
            : base(literal)
        {
        }
    }

    /// <summary>
    /// The cursor lies on the function name.
    /// </summary>
    public class FunctionNameElement : FormulaElement
    {
        public FunctionNameElement(BaseFunction func)
            : base(func)
        {
        }
    }

    /// <summary>
    /// The cursor lies on one parameter. ParameterIndex is zero-based and follows
    /// Parameters.GetParameter order.
    /// </summary>
    public class FunctionParameterElement : FormulaElement
    {
        private readonly int _parameterIndex;

        public FunctionParameterElement(BaseFunction func, int paramIdx)
            : base(func)
        {
            _parameterIndex = paramIdx;
        }

        public int ParameterIndex
        {
            get
            {
                return _parameterIndex;
            }
        }
    }
}
