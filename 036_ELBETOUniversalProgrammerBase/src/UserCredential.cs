using System;

namespace ELBETO.UniversalProgrammer.Base
{
    /// <summary>
    /// A user of the encoder: name, password and operating role.
    /// </summary>
    [Serializable]
    public class UserCredential
    {
        public string Username { get; set; }
        public string Password { get; set; }
        public OperatingRole Role { get; set; }

        public UserCredential(string username, string password, int role)
        {
            Username = username;
            Password = password;
            Role = (OperatingRole)role;
        }
    }
}
