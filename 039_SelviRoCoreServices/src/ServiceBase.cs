/*
 * Gives services a base class that judges API responses and turns their messages into text. Every
 * success overload applies the same test: IsIt.NullOrEmpty on both ExceptionMessages and
 * ValidationMessages. GetExceptionValidationMessageFromResponse joins the Message of each entry
 * into one newline-separated string, with exception entries before validation entries.
 */
using SelviRo.Core.DTOs;
using SelviRo.Core.Models;
using SelviRo.Core.Services;
using SelviRo.Core.Utility;
using System;
using System.Collections.Generic;

namespace SelviRo.Core.Services
{
    public class ServiceBase : IResponseService
    {
        /// <summary>
        /// Available to subclasses; ServiceBase itself never reads it.
        /// </summary>
        protected readonly IUserDataService UserDataService;
        public ServiceBase(IUserDataService userDataService)
        {
            UserDataService = userDataService;
        }

        /// <summary>
        /// SendMessageResponseDto derives from ServiceResponseDto, so this overload only catches
        /// exact static matches and applies the same test. Overriding one overload leaves the
        /// others unchanged.
        /// </summary>
        public virtual bool GetIfRequestWasSuccessful(SendMessageResponseDto sendMessageResponseDto)
        {
            return IsIt.NullOrEmpty(sendMessageResponseDto.ExceptionMessages) && IsIt.NullOrEmpty(sendMessageResponseDto.ValidationMessages);
        }

        public virtual bool GetIfRequestWasSuccessful(ServiceResponseDto serviceResponseDto)
        {
            return IsIt.NullOrEmpty(serviceResponseDto.ExceptionMessages) && IsIt.NullOrEmpty(serviceResponseDto.ValidationMessages);
        }

        public virtual bool GetIfRequestWasSuccessful(IResponseDTO serviceResponseDto)
        {
            return IsIt.NullOrEmpty(serviceResponseDto.ExceptionMessages) && IsIt.NullOrEmpty(serviceResponseDto.ValidationMessages);
        }

        public virtual bool GetIfRequestWasSuccessful(IResponseModel response)
        {
            return IsIt.NullOrEmpty(response.ExceptionMessages) && IsIt.NullOrEmpty(response.ValidationMessages);
        }

        /// <summary>
        /// Starts from an empty string and joins each block onto it, so a non-empty result begins
        /// with a newline. Exception messages A and B alone give NewLine+A+NewLine+B, and a
        /// validation message C then appends NewLine+C. When neither block applies, it returns an
        /// empty string.
        /// </summary>
        public string GetExceptionValidationMessageFromResponse(IResponseModel response)
        {
            var fullMessage = string.Empty;

            if (!IsIt.NullOrEmpty(response.ExceptionMessages))
            {
                var exceptionMessages = new List<string>();

                foreach (var exceptionMessage in response.ExceptionMessages)
                {
                    exceptionMessages.Add(exceptionMessage.Message);
                }

                fullMessage = string.Join(Environment.NewLine, new string[] { fullMessage, string.Join(Environment.NewLine, exceptionMessages) });
            }

            if (!IsIt.NullOrEmpty(response.ValidationMessages))
            {
                var validationMessages = new List<string>();

                foreach (var validationMessage in response.ValidationMessages)
                {
                    validationMessages.Add(validationMessage.Message);
                }

                fullMessage = string.Join(Environment.NewLine, new string[] { fullMessage, string.Join(Environment.NewLine, validationMessages) });

            }

            return fullMessage;
        }
    }
}
