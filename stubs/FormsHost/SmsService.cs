// Stand-in for the phone's SMS service: it prints each text with its number and keeps the texts
// sent, for a test to read.
using System;
using System.Collections.Generic;
using Instructor.Classes;

namespace FormsHost
{
    public class SmsService : ISmsService
    {
        public List<(string PhoneNumber, string Message)> Sent { get; } = new List<(string, string)>();

        public void SendSMS(string phoneNumber, string message)
        {
            lock (Sent)
                Sent.Add((phoneNumber, message));
            Console.WriteLine($"SMS to {phoneNumber}: {message}");
        }
    }
}
