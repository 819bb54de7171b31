/*
 * Records one purchase of credits by an account and when it was made.
 */
using System;

namespace Parking_Project.Models
{
    public class Payment
    {
        public int PaymentID {get; set;}
        public int AccountID {get; set;}
        public int CreditsPurchased {get; set;}
        public DateTime TimePurchased {get; set;}
        public Account Account {get; set;}
    }
}
