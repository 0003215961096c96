using System;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace ELBETO.AsureID.Template
{
    /// <summary>
    /// A base boolean expression.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(TemplateBooleanExpression))]
    public abstract class BooleanExpressionBase : IBooleanExpression
    {
        /// <summary>
        /// Evaluate the expression and return the result.
        /// </summary>
        public abstract bool Evaluate();

        /// <summary>
        /// Not serialized. It has to be reassigned after an expression is loaded before Evaluate
        /// can resolve fields.
        /// </summary>
        [XmlIgnore]
        public abstract DataFieldManager DataFieldManager { get; set; }

    }
}
