/*
 * Turns a MathML string into LaTeX by parsing it with XElement and walking the tree recursively.
 * Convert chooses a LaTeX form by each element's local name, so the MathML namespace does not
 * matter, and it calls itself on the children through Arg and Join. Leaf elements give their
 * trimmed text, operators go through a symbol table, and unknown container elements concatenate
 * their children.
 */
using System.Linq;
using System.Xml.Linq;

namespace Cynebex.Drawing.Common.Utility
{
    /// <summary>
    /// MathML (as the Math Input Panel gives it) to LaTeX, written between $ signs.
    /// </summary>
    public static class XMLUtil
    {
        public static string MathMlToLatex(string mathml)
        {
            // XElement.Parse throws XmlException on malformed input, and nothing here catches it.
            var root = XElement.Parse(mathml);
            // For example, <math><mfrac><mn>1</mn><mn>2</mn></mfrac></math> becomes $\frac{1}{2}$.
            // Trim drops the trailing space that some operators add at the end.
            return "$" + Convert(root).Trim() + "$";
        }

        private static string Convert(XElement e)
        {
            var kids = e.Elements().ToList();
            switch (e.Name.LocalName)
            {
                case "mi":
                case "mn":
                    return e.Value.Trim();
                case "mo":
                    return Operator(e.Value.Trim());
                case "mtext":
                    return "\\text{" + e.Value + "}";
                case "mspace":
                    return "\\ ";
                case "mfrac":
                    return "\\frac{" + Arg(kids, 0) + "}{" + Arg(kids, 1) + "}";
                case "msqrt":
                    return "\\sqrt{" + Join(kids) + "}";
                case "mroot":
                    // MathML gives the base first and then the index, while LaTeX wants the index
                    // in brackets first, so child 1 comes before child 0.
                    return "\\sqrt[" + Arg(kids, 1) + "]{" + Arg(kids, 0) + "}";
                case "msup":
                    return "{" + Arg(kids, 0) + "}^{" + Arg(kids, 1) + "}";
                case "msub":
                    return "{" + Arg(kids, 0) + "}_{" + Arg(kids, 1) + "}";
                case "msubsup":
                case "munderover":
                    return "{" + Arg(kids, 0) + "}_{" + Arg(kids, 1) + "}^{" + Arg(kids, 2) + "}";
                case "munder":
                    return "\\underset{" + Arg(kids, 1) + "}{" + Arg(kids, 0) + "}";
                case "mover":
                    return "\\overset{" + Arg(kids, 1) + "}{" + Arg(kids, 0) + "}";
                case "mfenced":
                    var open = (string)e.Attribute("open") ?? "(";
                    var close = (string)e.Attribute("close") ?? ")";
                    // Any separators attribute is ignored and children are always joined with
                    // commas. A missing open or close attribute falls back to parentheses.
                    return "\\left" + Fence(open) + string.Join(",", kids.Select(Convert)) + "\\right" + Fence(close);
                case "mtable":
                    // Rows are joined with \\ and each row's cells with &, and the mtd cells
                    // themselves fall to the default case.
                    return "\\begin{matrix}" + string.Join("\\\\", kids.Select(r => string.Join("&", r.Elements().Select(Convert)))) + "\\end{matrix}";
                case "annotation":
                case "annotation-xml":
                    // Dropping annotations leaves only the presentation branch of a semantics
                    // element.
                    return "";
                default: // math, mrow, mstyle, semantics, mpadded, mtd...
                    return kids.Count > 0 ? Join(kids) : e.Value.Trim();
            }
        }

        private static string Arg(System.Collections.Generic.List<XElement> kids, int i)
        {
            // A missing child gives an empty string, so an mfrac with one child yields \frac{x}{}
            // instead of throwing.
            return i < kids.Count ? Convert(kids[i]) : "";
        }

        private static string Join(System.Collections.Generic.List<XElement> kids)
        {
            return string.Concat(kids.Select(Convert));
        }

        private static string Fence(string f)
        {
            // Braces must be escaped to show as delimiters, and an empty fence becomes the
            // invisible delimiter "." because \left and \right each need one.
            return f == "{" ? "\\{" : f == "}" ? "\\}" : f == "" ? "." : f;
        }

        private static string Operator(string op)
        {
            switch (op)
            {
                // Command names end with a space so the next letter does not merge into them: a×b
                // gives \times b, not \timesb.
                case "×": return "\\times ";
                case "÷": return "\\div ";
                case "±": return "\\pm ";
                case "≤": return "\\leq ";
                case "≥": return "\\geq ";
                case "≠": return "\\neq ";
                case "∞": return "\\infty ";
                case "∑": return "\\sum ";
                case "∫": return "\\int ";
                case "π": return "\\pi ";
                case "⋅": return "\\cdot ";
                case "{": return "\\{";
                case "}": return "\\}";
                // The invisible function-application and invisible-times characters print nothing
                // in LaTeX.
                case "\u2061": case "\u2062": return "";
                default: return op;
            }
        }
    }
}
