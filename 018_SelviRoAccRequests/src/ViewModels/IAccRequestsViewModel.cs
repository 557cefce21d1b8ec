/*
 * Extends IViewModel with the request list, commands for item selection, help and new requests,
 * and an add-button enabled flag.
 */
using System.Collections.Generic;
using System.Windows.Input;
using SelviRo.AccRequests.Models;
using SelviRo.Core.ViewModels;

namespace SelviRo.AccRequests.ViewModels
{
    public interface IAccRequestsViewModel : IViewModel
    {
        List<ACCRequest> ListItems { get; }

        ICommand OnItemSelected { get; }
        ICommand OnHelpTapped { get; }
        ICommand OnNewTapped { get; }

        bool AddButtonEnabled { get; }
    }
}
