// Stand-in for the SmartFox 2X client's entities (Sfs2X.Entities: Room, User/SFSUser, UserVariable and the
// user manager), as this stand-in's client builds them from the server's messages.
using System.Collections.Generic;
using Sfs2X.Entities.Data;
using Sfs2X.Entities.Variables;

namespace Sfs2X.Entities
{
    /// <summary>
    /// Rooms and users keep only the fields this client reads from server objects (id, name, game
    /// or own-user flag, user variables); the user lookup by id gives null for an unknown id.
    /// </summary>
    public class Room
    {
        public int Id { get; private set; }
        public string Name { get; private set; }
        public bool IsGame { get; private set; }

        internal Room(ISFSObject data)
        {
            Id = data.GetInt("id");
            Name = data.GetText("name");
            IsGame = data.GetBool("isGame");
        }
    }

    public interface User
    {
        int Id { get; }
        string Name { get; }
        bool IsItMe { get; }
    }

    public class SFSUser : User
    {
        internal readonly Dictionary<string, UserVariable> variables = new Dictionary<string, UserVariable>();

        public int Id { get; private set; }
        public string Name { get; private set; }
        public bool IsItMe { get; internal set; }

        internal SFSUser(ISFSObject data)
        {
            Id = data.GetInt("id");
            Name = data.GetText("name");
        }

        public List<UserVariable> GetVariables()
        {
            return new List<UserVariable>(variables.Values);
        }
    }
}

namespace Sfs2X.Entities.Variables
{
    public class UserVariable
    {
        public string Name { get; private set; }
        public object Value { get; private set; }

        internal UserVariable(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string GetStringValue()
        {
            return Value as string;
        }
    }
}

namespace Sfs2X.Entities.Managers
{
    public interface IUserManager
    {
        User GetUserById(int userId);
    }

    internal class SFSUserManager : IUserManager
    {
        internal readonly Dictionary<int, User> users = new Dictionary<int, User>();

        public User GetUserById(int userId)
        {
            return users.TryGetValue(userId, out User user) ? user : null;
        }
    }
}
