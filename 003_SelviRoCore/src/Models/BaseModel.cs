/*
 * Base for bindable models built on Prism's BindableBase. The constructor gives every instance a
 * fresh Guid, which GuidKey exposes as a string.
 */
using System;
using System.Runtime.CompilerServices;
using SelviRo.Core.Validation;
using SelviRo.Core.Utility;
using Prism.Mvvm;
using SelviRo.Core.DTOs;

namespace SelviRo.Core.Models
{
    public abstract partial class BaseModel : BindableBase, ICacheable
    {
        #region Variables
        private Guid _guid;
        #endregion

	    public BaseModel()
	    {
		    Guid = Guid.NewGuid();
	    }

        #region Properties.

        /// <summary>
        /// Gets or sets the Unique Identifier.
        /// </summary>
        public Guid Guid
        {
            get { return _guid; }
            // GuidKey is derived from Guid, so its change is raised first and Guid's second.
            // Assigning the same Guid again raises neither.
            set { if (_guid != value) { _guid = value; RaisePropertyChanged(nameof(GuidKey)); RaisePropertyChanged(nameof(Guid)); } }
        }

        public string GuidKey => Guid.ToString();
        #endregion
    }
}
