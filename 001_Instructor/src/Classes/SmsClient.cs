using Xamarin.Forms;

namespace Instructor.Classes
{
    public class SmsClient
    {
        /// <summary>
        /// Hands the text to the SMS service that the platform registered.
        /// </summary>
        public void SendSMS(string phoneNumber, string message)
        {
            DependencyService.Get<ISmsService>().SendSMS(phoneNumber, message);
        }
    }
}
