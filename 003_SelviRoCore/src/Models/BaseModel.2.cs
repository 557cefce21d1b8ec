using SelviRo.Core.DTOs;
using Prism.Mvvm;
using PropertyChanged;
using System;
using System.Collections.Generic;

namespace SelviRo.Core.Models
{
    /// <summary>
    /// Common base for bindable models. Fody weaves change notification into auto-properties.
    /// </summary>
    [ImplementPropertyChanged]
    public class BaseModel : BindableBase, ICacheable, IResponseModel
    {
        public Guid Guid { get; set; }
        /// <summary>
        /// The runtime type name comes first, so two types with the same Guid still get different
        /// keys.
        /// </summary>
        public string GuidKey => $"{this.GetType()}_{Guid}";
        /// <summary>
        /// Not initialized, so null until assigned.
        /// </summary>
        public List<ValidationMessage> ValidationMessages { get; set; }
        public List<ExceptionMessage> ExceptionMessages { get; set; }
    }
}
