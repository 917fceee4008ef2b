/*
 * Evaluates conditions against named parameter values: the expression is split on "&&" and every
 * comparison must hold, stopping at the first false. Each comparison is split on its operator,
 * operands are resolved by UpdateValues, and Compare applies the operator numerically, as text, or
 * as a boolean. Failures are logged as warnings and surface as exceptions.
 */
using System;

namespace Fact.Common.Validation
{
    public static class ExpressionEvaluator
    {
        /// <summary>
        /// Longer operators come first so that Split cuts "&gt;=" as one separator; with "&gt;"
        /// first, "a &gt;= b" would leave "= b" as the right operand.
        /// </summary>
        private static string[] CompareOperations = new string[] { ">=", "<=", ">", "<", "==", "!=" };

        public static bool EvaluateExpression(string expression, System.Collections.Hashtable parameterValues)
        {
            string[] comparisions = expression.Split(new string[] { "&&" }, System.StringSplitOptions.RemoveEmptyEntries);

            try
            {
                foreach (string comparison in comparisions)
                {
                    if (!Compare(comparison, parameterValues))
                        return false; //once a false is found we can abort
                }
            }
            catch (Exception ex)
            {
                ArchestrA.Diagnostics.Logger.LogWarning(ex.Message);
                throw ex;
            }

            return true; //all comparisons evaluated true
        }

        private static bool Compare(string comparison, System.Collections.Hashtable parameterValues)
        {
            //split comparison
            string[] values = comparison.Split(CompareOperations, System.StringSplitOptions.RemoveEmptyEntries);

            //update values
            for (int i = 0; i < values.Length; i++)
            {
                // Operands are resolved outside the try below, so a missing-parameter MESException
                // passes through unwrapped. The comparison text is rewritten as well: with qty
                // mapped to "10", "$$Qty >= 5" becomes "10>=5", which the operator tests and the
                // error message then use.
                string value = UpdateValues(values[i], parameterValues);
                comparison = comparison.Replace(values[i], value);
                values[i] = value;
            }

            try
            {
                if (comparison.Contains(">="))
                {
                    return (Convert.ToDouble(values[0]) >= Convert.ToDouble(values[1]));
                }
                else if (comparison.Contains("<="))
                {
                    return (Convert.ToDouble(values[0]) <= Convert.ToDouble(values[1]));
                }
                else if (comparison.Contains(">"))
                {
                    return (Convert.ToDouble(values[0]) > Convert.ToDouble(values[1]));
                }
                else if (comparison.Contains("<"))
                {
                    return (Convert.ToDouble(values[0])  < Convert.ToDouble(values[1]));
                }
                else if (comparison.Contains("=="))
                {
                    return values[0] == values[1];
                }
                else if (comparison.Contains("!="))
                {
                    return values[0] != values[1];
                }
                else
                {
                    //replace 1 with true and 0 with false
                    values[0] = values[0].Replace("1", System.Boolean.TrueString);
                    values[0] = values[0].Replace("0", System.Boolean.FalseString);
                    //try bool evaluation
                    return Convert.ToBoolean(values[0]);
                }
            }
            catch (Exception ex)
            {
                // Any failure in the try, including a missing right operand as in "5>", becomes an
                // Expression MESException naming the rewritten comparison.
                throw new MESException("The following exception occurred: \r\t" + ex.Message + " \r For the comparison: \r\t" + comparison, MESExceptionType.Expression, ex);
            }
        }

        private static string UpdateValues(string value, System.Collections.Hashtable parameterValues)
        {
            //trim value
            value = value.Trim();

            if (parameterValues != null)
            {
                //handle parameter reference
                if (value.Contains("$$"))
                {
                    // Every "$$" is removed and the name lower-cased, so lookup matches only
                    // lower-case keys unless the hashtable uses a case-insensitive comparer.
                    // Literal operands skip this block and are never turned into ticks.
                    string parameterRef = value.Replace("$$", "").ToLowerInvariant();
                    if (parameterValues.Contains(parameterRef))
                    {
                        //found parameter, replace new value
                        value = (string)parameterValues[parameterRef];

                        //check if datetime, convert to ticks
                        System.DateTime dt;
                        double number;
                        // Dates become ticks so that "<" and ">" compare them in time order; a
                        // value that reads as a number (such as "10.5") stays a number.
                        if (!double.TryParse(value, out number) && System.DateTime.TryParse(value, out dt))
                        {
                            value = dt.Ticks.ToString();
                        }
                    }
                    else
                    {   //parameter not found
                        string msg = "ExpressionEvaluator.UpdateValues(): The referenced parameter '" +
                                    parameterRef + "' could not be found.";
                        throw new Fact.Common.MESException(msg, MESExceptionType.Expression);
                    }

                }
            }
            return value;
        }

    }
}
