/*
 * Adds no members; its constructor passes the user data service to ServiceBase.
 */
namespace SelviRo.Core.Services
{
    public class ResponseStatusCodeService : ServiceBase, IResponseStatusCodeService
    {
        public ResponseStatusCodeService(IUserDataService userDataService) : base (userDataService)
        {

        }
    }
}
