/*
 * Holds a person's name and phone number, keyed by PersonID.
 */
namespace Parking_Project.Models
{
    public class Person
    {
        public int PersonID {get; set;}
        public string LastName {get; set;}
        public string FirstName {get; set;}
        public string PhoneNumber { get; set; }
    }
}
