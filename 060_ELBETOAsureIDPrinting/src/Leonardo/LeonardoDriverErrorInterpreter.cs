/*
 * Turns the integer status codes returned by the Leonardo driver into text and exceptions.
 * GetErrorLabel yields the symbolic code name, and the private GetMessage yields the
 * resource-backed message. Both GetException overloads wrap that message, together with the raw
 * code, in a LeonardoDriverException. The two switches cover the same codes, 1, -1 through -19 and
 * -100, and any other value falls to an unknown-error entry. Every method is static and keeps no
 * state, so they may be called in any order.
 */
using System;
using ELBETO.AsureID.Printing.Leonardo.Exceptions;

namespace ELBETO.AsureID.Printing.Leonardo
{
    /// <summary>
    /// Has no access modifier, so it is internal to its assembly; it has no instance members.
    /// </summary>
    class LeonardoDriverErrorInterpreter
    {
        /// <summary>
        /// Returns the exception rather than throwing it, so the caller decides where the throw
        /// happens; the numeric code is kept on the exception alongside the message.
        /// </summary>
        public static Exception GetException(int error)
        {
            return new LeonardoDriverException(error, GetMessage(error));
        }

        /// <summary>
        /// The extra text goes after a line break: for example, code -6 with "pen 4" gives the
        /// unable-to-find-pen message, a newline, then "pen 4".
        /// </summary>
        public static Exception GetException(int error, string addToMessage)
        {
            return new LeonardoDriverException(error, GetMessage(error) + Environment.NewLine + addToMessage);
        }

        /// <summary>
        /// The labels are string literals, while GetMessage reads from Properties.Resources, so a
        /// label stays the same whatever text the resources hold.
        /// </summary>
        public static string GetErrorLabel(int error) {
            switch (error) {
                // Code 1 is the only positive value mapped; passing it to GetException still
                // builds an exception, one that carries the success text.
                case 1:
                    return "OEM_RETURN_SUCCESS";
                case -1:
                    return "OEM_RETURN_FAILED";
                case -2:
                    return "OEM_RETURN_PARSER_ERROR";
                case -3:
                    return "OEM_RETURN_REGISTRY_WRITE_ERROR";
                case -4:
                    return "OEM_RETURN_REGISTRY_READ_ERROR";
                case -5:
                    return "OEM_RETURN_PEN_ALREADY_EXISTS";
                case -6:
                    return "OEM_RETURN_UNABLE_TO_FIND_PEN";
                case -7:
                    return "OEM_RETURN_UNABLE_TO_REMOVE_PEN";
                case -8:
                    return "OEM_RETURN_PEN_IS_THE_DEFAULT";
                case -9:
                    return "OEM_RETURN_INVALID_OPTION";
                case -10:
                    return "OEM_RETURN_INVALID_VALUE";
                case -11:
                    return "OEM_RETURN_EXCEEDS_MINIMUM";
                case -12:
                    return "OEM_RETURN_EXCEEDS_MAXIMUM";
                case -13:
                    return "OEM_RETURN_UNABLE_TO_FIND_REGION";
                case -14:
                    return "OEM_RETURN_REGION_OVERLAPS";
                case -15:
                    return "OEM_RETURN_REGION_OUT_OF_BOUNDS";
                case -16:
                    return "OEM_RETURN_WRONG_PEN_TYPE";
                case -17:
                    return "OEM_RETURN_MISSING_SYSTEM_PEN";
                case -18:
                    return "OEM_RETURN_MISSING_DEFAULT_PEN";
                case -19:
                    return "OEM_RETURN_MULTIPLE_DEFAULT_PENS";
                // -100 stands apart from the consecutive -1 to -19 block, so -20 to -99 reach the
                // default branch.
                case -100:
                    return "OEM_RETURN_SYSTEM_ERROR";
                default:
                    return "UNKNOWN_ERROR";
            }
        }

        /// <summary>
        /// Mirrors GetErrorLabel case by case, with each resource named after its label, so a code
        /// added to one switch needs a matching case, and a matching resource, in the other to keep
        /// them in step.
        /// </summary>
        private static string GetMessage(int error)
        {
            switch (error)
            {
                case 1:
                    return Properties.Resources.OEM_RETURN_SUCCESS;
                case -1:
                    return Properties.Resources.OEM_RETURN_FAILED;
                case -2:
                    return Properties.Resources.OEM_RETURN_PARSER_ERROR;
                case -3:
                    return Properties.Resources.OEM_RETURN_REGISTRY_WRITE_ERROR;
                case -4:
                    return Properties.Resources.OEM_RETURN_REGISTRY_READ_ERROR;
                case -5:
                    return Properties.Resources.OEM_RETURN_PEN_ALREADY_EXISTS;
                case -6:
                    return Properties.Resources.OEM_RETURN_UNABLE_TO_FIND_PEN;
                case -7:
                    return Properties.Resources.OEM_RETURN_UNABLE_TO_REMOVE_PEN;
                case -8:
                    return Properties.Resources.OEM_RETURN_PEN_IS_THE_DEFAULT;
                case -9:
                    return Properties.Resources.OEM_RETURN_INVALID_OPTION;
                case -10:
                    return Properties.Resources.OEM_RETURN_INVALID_VALUE;
                case -11:
                    return Properties.Resources.OEM_RETURN_EXCEEDS_MINIMUM;
                case -12:
                    return Properties.Resources.OEM_RETURN_EXCEEDS_MAXIMUM;
                case -13:
                    return Properties.Resources.OEM_RETURN_UNABLE_TO_FIND_REGION;
                case -14:
                    return Properties.Resources.OEM_RETURN_REGION_OVERLAPS;
                case -15:
                    return Properties.Resources.OEM_RETURN_REGION_OUT_OF_BOUNDS;
                case -16:
                    return Properties.Resources.OEM_RETURN_WRONG_PEN_TYPE;
                case -17:
                    return Properties.Resources.OEM_RETURN_MISSING_SYSTEM_PEN;
                case -18:
                    return Properties.Resources.OEM_RETURN_MISSING_DEFAULT_PEN;
                case -19:
                    return Properties.Resources.OEM_RETURN_MULTIPLE_DEFAULT_PENS;
                case -100:
                    return Properties.Resources.OEM_RETURN_SYSTEM_ERROR;
                // Unmapped codes, including 0 and positives above 1, give the unknown-error
                // resource instead of failing.
                default:
                    return Properties.Resources.UNKNOWN_ERROR;
            }
        }
    }
}
