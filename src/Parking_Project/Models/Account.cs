/*
 * Holds one account's credentials and credit balance, plus links to its owning person, its
 * vehicles and its payments; it has no behaviour of its own.
 */
using System.Collections.Generic;

namespace Parking_Project.Models
{
    public class Account
    {
        public int AccountID {get; set;}
        public int PersonID {get; set;}
        public string Username {get; set;}
        public string Password {get; set;}
        public int CreditBalance {get; set;}
        public Person Person {get; set;}
        public ICollection<Vehicle> Vehicles {get; set;}
        public ICollection<Payment> Payments { get; set; }
    }
}
