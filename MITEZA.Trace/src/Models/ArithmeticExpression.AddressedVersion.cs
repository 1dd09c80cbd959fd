using FENDALIO.ExcelWrappers;
using Newtonsoft.Json;
using MITEZA.ExcelWrappers;
using MITEZA.Formulas;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace MITEZA.Trace.Models
{
    public class ArithmeticExpression : List<IExpression>, IExpression
    {
        public TraceObjectType TraceType => TraceObjectType.ArithmeticExpression;

        public string Value => ExpressionString;

        public string OriginalExpressionString { get; private set; }

        // unique identifier for this model
        public Guid Id { get; private set; }

        public int IndexStart { get; private set; }

        public string ExpressionString { get; private set; }

        [ComVisible(false)]
        public ExcelAddressData Address { get; set; }

        public ArithmeticExpression(IEnumerable<IExpression> expressions)
            : base(expressions)
        {
            Initialize();
        }


        /// <summary>
        /// Both constructors share Initialize so every instance gets a fresh Id and unset index
        /// fields.
        /// </summary>
        public ArithmeticExpression()
        {
            Initialize();
        }

        private void Initialize()
        {
            Id = Guid.NewGuid();

            //There are instances when arithmetic expression get constructed with the List constructor itself and in those
            //cases IndexStart and OriginalExpressionString won't be set

            OriginalExpressionString = null;
            // -1 marks that no position in the formula text is known, as when built straight from
            // a list of children.
            IndexStart = -1;
            Address = null;
        }
    }
}
