namespace Instructor.Classes
{
    /// <summary>
    /// The phone's SMS service; the platform registers it in DependencyService.
    /// </summary>
    public interface ISmsService
    {
        void SendSMS(string phoneNumber, string message);
    }
}
