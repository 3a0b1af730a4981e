/*
 * Holds one user's name, password and privilege as strings in a serializable object, filled either
 * by the three-argument constructor or by setting the properties after the parameterless one.
 */
namespace Message.Model
{
    using System;

    /// <summary>
    /// With this attribute, runtime serialization writes all three private fields, which are the
    /// storage behind the public properties.
    /// </summary>
    [Serializable]
    public class UserInfo : IDisposable
    {
        private string _username;
        private string _password;
        private string _privilege;

        public UserInfo()
        {
        }

        public string Username
        {
            get
            {
                return this._username;
            }
            set
            {
                this._username = value;
            }
        }

        public string Password
        {
            get
            {
                return this._password;
            }
            set
            {
                this._password = value;
            }
        }

        public string Privilege
        {
            get
            {
                return this._privilege;
            }
            set
            {
                this._privilege = value;
            }
        }
        public UserInfo(string username, string password, string privilege)
        {
            _username = username;
            _password = password;
            _privilege = privilege;
        }

        /// <summary>
        /// Nothing is released here; the call only tells the garbage collector to skip
        /// finalization, and this class declares no finalizer.
        /// </summary>
        public void Dispose()
        {
             GC.SuppressFinalize(this);
        }
    }
}
