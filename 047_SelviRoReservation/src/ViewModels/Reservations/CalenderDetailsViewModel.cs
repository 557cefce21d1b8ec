/*
 * An empty view model class with only a parameterless constructor and no members.
 */
namespace SelviRo.Reservation.ViewModels.Reservations
{
    public class CalenderDetailsViewModel
    {
        public CalenderDetailsViewModel()
        {

        }


    }
}
