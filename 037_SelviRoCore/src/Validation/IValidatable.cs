/*
 * Declares the validation state a value holder exposes: modified and valid flags, collected
 * errors, and a typed Value in the generic form.
 */
using System.Collections.Generic;

namespace SelviRo.Core.Validation
{
    public interface IValidatable
    {
        bool IsModified { get; set; }

        bool IsValid { get; set; }

        bool Validate();

        List<string> Errors { get; set; }
        string FirstError { get; }
    }

    public interface IValidatable<T> : IValidatable
    {
        T Value { get; set; }
    }
}
