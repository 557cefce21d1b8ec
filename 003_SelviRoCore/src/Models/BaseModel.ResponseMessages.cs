/*
 * Part of BaseModel that holds the two message lists IResponseModel requires; Fody's
 * AddINotifyPropertyChangedInterface weaves change notification into its properties.
 */
using SelviRo.Core.DTOs;
using Prism.Mvvm;
using PropertyChanged;
using System;
using System.Collections.Generic;

namespace SelviRo.Core.Models
{
    [AddINotifyPropertyChangedInterface]
    public partial class BaseModel : BindableBase, ICacheable, IResponseModel
    {
        public List<ValidationMessage> ValidationMessages { get; set; }
        public List<ExceptionMessage> ExceptionMessages { get; set; }
    }
}
