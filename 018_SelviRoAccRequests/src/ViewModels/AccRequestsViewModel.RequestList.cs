/*
 * Shows the request list page. On a fresh navigation it loads the request type and then all
 * requests from the request service on the main thread, and decides whether adding is allowed.
 * Selecting a request opens the details page with its ID. The new command opens the creation page
 * with the loaded request type. RequestType must be loaded before AddButtonEnabled is computed,
 * because the flag reads it.
 */
using System.Windows.Input;
using SelviRo.Core.ViewModels;
using Prism.Navigation;
using Xamarin.Forms;
using SelviRo.Core.Enums;
using SelviRo.Config.Services;
using SelviRo.AccRequests.Models;
using SelviRo.Core.Localization;
using System.Collections.Generic;
using SelviRo.AccRequests.Services;
using System;
using Xamarin.Essentials;
using SelviRo.Core.Extensions;

namespace SelviRo.AccRequests.ViewModels
{
	public class AccRequestsViewModel : ViewModelBase, IAccRequestsViewModel
	{
		#region Service Objects
		readonly IACCRequestServices _requestServices;
		#endregion

		#region Private Properties
		private bool addButtonEnabled;
		private List<ACCRequest> listItems;
		private ACCRequestType requestType;
		#endregion

		#region Public Properties
		public bool AddButtonEnabled
		{
			get => addButtonEnabled;
			set => SetProperty(ref addButtonEnabled, value, nameof(AddButtonEnabled));
		}

		public List<ACCRequest> ListItems
		{
			get => listItems;
			private set => SetProperty(ref listItems, value, nameof(ListItems));
		}

		private ACCRequestType RequestType
		{
			get => requestType;
			set => SetProperty(ref requestType, value, nameof(RequestType));
		}
		#endregion

		public ICommand OnItemSelected => new Command((item) =>
		{
			try
			{
				if (item is ACCRequest request)
				{
					MainThread.BeginInvokeOnMainThread(async () =>
					{
						// The details page gets only the request ID under the "requestID" key.
						await NavigationService.NavigateAsync("AccRequestsDetailsPage", new NavigationParameters
						{
							{"requestID", request.RequestID}
						});

					});
				}
			}
			catch (Exception ex)
			{
				ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(AccRequestsViewModel), nameof(OnItemSelected)));
			}
		});

		public ICommand OnNewTapped => new Command(async () =>
		{
			// Passes the request type loaded in OnNavigatedTo under the "isCustomACC" key.
			var navigationParams = new NavigationParameters { { "isCustomACC", RequestType } };
			await NavigationService.NavigateAsync("NewAccRequestPage", navigationParams);
		});

		public AccRequestsViewModel(IACCRequestServices requestServices, IConfigService configService) : base(configService)
		{
			_requestServices = requestServices;

			// Falls back to the localized menu label when the configured title is null, empty or
			// whitespace.
			Title = string.IsNullOrWhiteSpace(ConfigService.ConfigDetails?.ACCRequest?.Title) ? StringResources.MenuItemACCRequests : ConfigService.ConfigDetails.ACCRequest.Title;
		}

		public override void OnNavigatedTo(INavigationParameters parameters)
		{
			var navigationMode = parameters.GetNavigationMode();
			// Only a New navigation reloads the data and calls the base handler, so coming back
			// from a pushed page keeps the current list.
			if (navigationMode == NavigationMode.New)
			{
				MainThread.BeginInvokeOnMainThread(async () =>
				{
					try
					{
						IsBusy = true;
						RequestType = await _requestServices.GetACCRequestType();
						ListItems = await _requestServices.GetAllACCRequests();
						// Adding is enabled only when configuration does not disable it and the
						// type is not form-builder. If either is true, the button is disabled.
						AddButtonEnabled = !ConfigService.ConfigDetails.ACCRequest.DisableAddACC && !RequestType.IsFormBuilder;
					}
					catch (Exception ex)
					{
						ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(AccRequestsViewModel), nameof(OnNavigatedTo)));
					}
					finally
					{
						// Clears the busy flag even when a load fails.
						IsBusy = false;
					}
				});
				base.OnNavigatedTo(parameters);
			}

		}

		public override HelpTextModule HelpTextModuleName => HelpTextModule.Service;
	}
}
