using CourseletEditor.Model;
using CourseletEditor.Utils;
using System.Collections.Generic;
using System;
using ElteDex.Model;

namespace ElteDex.Utils
{
    /// <summary>
    /// Holds the planned sync. The rename methods change Login values in addedUsers, changeUsers
    /// and addedGroups in place.
    /// </summary>
    public class SyncData
    {
        // LernSax user that exist and need to be updated
        public List<User> existingUsers = new List<User>();
        // LernSax groups that exist and need to be updated
        public List<Group> existingGroups = new List<Group>();

        // users that need to be imported
        public List<User> importUsers = new List<User>();
        // users that need to be changed
        public List<User> changeUsers = new List<User>();
        // groups that need to be imported
        public List<Group> importGroups = new List<Group>();

        // users that need to be deleted
        public List<User> deleteUsers = new List<User>();
        // groups that need to be deleted
        public List<Group> deleteGroups = new List<Group>();

        // groups that need to be changed
        public List<Group> changeGroups = new List<Group>();

        // users that have been added in this import session
        public List<User> addedUsers = new List<User>();
        // groups that have been added in this import session
        public List<Group> addedGroups = new List<Group>();

        // the classes whose new passwords go into the password list
        public List<Group> orgaGroups = new List<Group>();

        // user mappings
        public List<UserMapping> mappings = new List<UserMapping>();
        // user mappings that are new
        public List<UserMapping> mappingsToAdd = new List<UserMapping>();

        // LernSax groups from last school year
        public List<Group> lastYearGroups = new List<Group>();

        /**
         * returns an existing mapping or creates a new one
         */
        public UserMapping findMapping(string type, string name)
        {
            // A match needs both GroupType and Name to be equal, and a stored mapping with a null
            // Name never matches. A matched mapping is marked inUse.
            foreach (UserMapping m in mappings)
                if (m.GroupType.Equals(type) && m.Name != null && m.Name.Equals(name))
                {
                    m.inUse = true;
                    return m;
                }

            // The new mapping also goes into mappings, so a later call with the same type and name
            // returns it and mappingsToAdd gets no duplicate.
            UserMapping newMapping = new UserMapping(name, type);
            mappings.Add(newMapping);
            mappingsToAdd.Add(newMapping);
            return newMapping;
        }

        /// <summary>
        /// Linear search by ForeignId. Returns the first match, or null when no import user has
        /// that id.
        /// </summary>
        public User findImportUser(string foreignId)
        {
            foreach(User u in importUsers)
            {
                if (u.ForeignId.Equals(foreignId))
                    return u;
            }
            return null;
        }

        /**
         * LernSax doesn't allow a user to have the same email twice, even if it is for different users.
         * This method renames all users, that would exist after synchronization twice.
         */
        public void renameAddedUsers()
        {
            // Each added user is checked against the added users before it, all changed users and
            // all existing users. The first holder of a login keeps it and later ones get a
            // suffix.
            for (int i = 0; i < addedUsers.Count; i++)
            {
                if (loginExists(addedUsers[i].Login, addedUsers[i].ForeignId, i, changeUsers.Count))
                {
                    // Tries suffixes 2 to 99. For example, "max.muster" becomes "max.muster2", or
                    // "max.muster3" if that is taken too. Setting j to 100 ends the search. If
                    // every suffix is taken, the login stays as it is.
                    for (short j = 2; j < 100; j++)
                    {
                        if (!loginExists(addedUsers[i].Login + j, addedUsers[i].ForeignId, i, changeUsers.Count))
                        {
                            addedUsers[i].Login = addedUsers[i].Login + j;
                            j = 100;
                        }
                    }
                }
            }
        }

        /**
        * LernSax doesn't allow a user to have the same email twice, even if it is for different users.
        * This method renames all users, that would exist after synchronization twice.
        */
        public void renameChangedUsers()
        {
            for (int i = 0; i < changeUsers.Count; i++)
            {
                // Users whose login does not change are left alone.
                if (!changeUsers[i].LoginUnchanged) {
                    // Checked against all added users and against the changed users before this
                    // one.
                    if (loginExists(changeUsers[i].Login, changeUsers[i].ForeignId, addedUsers.Count, i))
                    {
                        for (short j = 2; j < 100; j++)
                        {
                            if (!loginExists(changeUsers[i].Login + j, changeUsers[i].ForeignId, addedUsers.Count, i))
                            {
                                changeUsers[i].Login = changeUsers[i].Login + j;
                                j = 100;
                            }
                        }
                    }
                }
            }
        }

        /**
         * LernSax doesn't allow a user and a group to have the same email, even if they are different.
         * This method renames all groups, that would exist after synchronization with the same email as a user.
         */
        public void renameAddedGroups()
        {
            for (int i = 0; i < addedGroups.Count; i++)
            {
                // A clash means an earlier added group or an existing group already has this
                // login.
                if (groupExists(addedGroups[i].Login, i))
                {
                    for (short j = 2; j < 100; j++)
                    {
                        if (!groupExists(addedGroups[i].Login + j, i))
                        {
                            addedGroups[i].Login = addedGroups[i].Login + j;
                            j = 100;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Existing logins are compared only up to "@", so each one must contain an "@" or
        /// Substring throws. Comparisons are case-sensitive. An existing user with the same name is
        /// not a clash when foreignId is non-empty and contained in that user's ForeignId.
        /// </summary>
        public bool loginExists(string login, string foreignId, int untilPositionAdded, int untilPositionChanged)
        {
            for (int i = 0; i < untilPositionAdded; i++)
                if (addedUsers[i].Login.Equals(login))
                    return true;
            for (int j = 0; j < untilPositionChanged; j++)
                if (changeUsers[j].Login.Equals(login))
                    return true;
            for (int j = 0; j < existingUsers.Count; j++)
                if (existingUsers[j].Login.Substring(0, existingUsers[j].Login.IndexOf("@")).Equals(login))
                {
                    if (foreignId == null || foreignId.Equals("") || !existingUsers[j].ForeignId.Contains(foreignId))
                        return true;
                }
            return false;
        }

        /// <summary>
        /// Works like loginExists but has no foreign id exception: any existing group with the same
        /// part before "@" counts as taken.
        /// </summary>
        public bool groupExists(string login, int untilPosition)
        {
            for (int i = 0; i < untilPosition; i++)
                if (addedGroups[i].Login.Equals(login))
                    return true;
            for (int j = 0; j < existingGroups.Count; j++)
                if (existingGroups[j].Login.Substring(0, existingGroups[j].Login.IndexOf("@")).Equals(login))
                    return true;
            return false;
        }
    }
}
