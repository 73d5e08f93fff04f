using System;

namespace AoComponents.Data
{
    /// <summary>
    /// Lets the owner of an item add its own errors for the field being validated.
    /// </summary>
    public class ValidateDataEventArgs : EventArgs
    {
        public ValidateDataEventArgs(string validationField, ErrorsBuilder errors)
        {
            ValidationField = validationField;
            Errors = errors;
        }

        public string ValidationField { get; }

        public ErrorsBuilder Errors { get; }
    }
}
