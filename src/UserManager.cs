using System.Collections.Generic;
using GILES;

/// <summary>
/// The known users and their statistics.
/// </summary>
public class UserManager : pb_MonoBehaviourSingleton<UserManager>
{
    public class User
    {
        public string name;

        /// <summary>
        /// Statistic name to shown value.
        /// </summary>
        public Dictionary<string, string> stats = new Dictionary<string, string>();
    }

    public List<User> users = new List<User>();

    /// <summary>
    /// Null when no user has that name.
    /// </summary>
    public User GetUserByName(string name)
    {
        return users.Find(u => u.name == name);
    }
}
