/*
 * Has the same shape as the plain additional-property response, but appends properties through a
 * method guarded by a reader-writer lock, so several threads can add to one instance.
 */
using System.Collections.Generic;
using System.Threading;
using SelviRo.Core.DTOs;

namespace SelviRo.Common.DTOs.Account
{
    public class AddionalPropertyAccountResponsePMIDTO : IResponseDTO
    {
        private readonly ReaderWriterLockSlim UserLock = new ReaderWriterLockSlim();
        public List<AddionalPropertyAccountDTO> LstAddionalProperty { get; set; }
        public List<ValidationMessage> ValidationMessages { get; set; } = new List<ValidationMessage>();
        public List<ExceptionMessage> ExceptionMessages { get; set; } = new List<ExceptionMessage>();
       
        public AddionalPropertyAccountResponsePMIDTO()
        {
            LstAddionalProperty = new List<AddionalPropertyAccountDTO>();
            ValidationMessages = new List<ValidationMessage>();
            ExceptionMessages = new List<ExceptionMessage>();
        }
        /// <summary>
        /// Takes the write lock around each append because List&lt;T&gt; does not allow concurrent
        /// writers; only appends made through this method are serialized, and direct use of
        /// LstAddionalProperty takes no lock.
        /// </summary>
        public void AddAddionalProperty(AddionalPropertyAccountDTO objAddionalPropertyAccountDTO)
        {
            UserLock.EnterWriteLock();
            LstAddionalProperty.Add(objAddionalPropertyAccountDTO);
            UserLock.ExitWriteLock();
        }

    }
}
