// Stand-in for the game's servers: the account store (in memory, for one run of the server).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace GameServer
{
    public sealed class Account
    {
        public string Name, PasswordHash = "", Phone = "", IdNumber = "", RealName = "", InviteCode = "", OpenId = "";
        public uint RoleId, Rand;
        public byte Verified; // m_btIDCardVerify: 0 none, 1/2 verified, 3 in review, 4 failed
    }

    /// <summary>Thread-safe account store. Result values follow the client's LoginMessage / RegisterMeassage / ChangePasswordMessage.</summary>
    public class Accounts
    {
        readonly object gate = new object();
        readonly Dictionary<string, Account> byName = new Dictionary<string, Account>();
        readonly Dictionary<string, uint> roleOf = new Dictionary<string, uint>();
        readonly Dictionary<uint, string> accountOf = new Dictionary<uint, string>();
        readonly Dictionary<uint, byte> verified = new Dictionary<uint, byte>();
        readonly Dictionary<string, string> openIds = new Dictionary<string, string>(); // openId -> account
        readonly Dictionary<string, string> tokens = new Dictionary<string, string>();  // openId -> last token
        readonly Random rng = new Random();

        static readonly Regex AccountFormat = new Regex(@"^[A-Za-z0-9_@.\-]{1,32}$");
        static readonly Regex Md5Format = new Regex("^[0-9a-fA-F]{32}$");

        public static bool IsAccountName(string a) => a != null && AccountFormat.IsMatch(a);
        public static bool IsPasswordHash(string p) => p != null && Md5Format.IsMatch(p);

        /// <summary>Format check of a Chinese ID-card number: 15 digits, or 17 digits and a digit or X.</summary>
        public static bool IsIdNumber(string id) => id != null && Regex.IsMatch(id, @"^(\d{15}|\d{17}[\dXx])$");

        /// <summary>Registers an account (RegisterMeassage: 0 ok, 1 exists, 2 bad account, 3 bad password, 20 bad parameter).</summary>
        public byte Register(string account, string passwordHash, string phone = null, string idNumber = null, string realName = null, string inviteCode = null, string openId = null)
        {
            if (!IsAccountName(account)) return 2;
            if (!IsPasswordHash(passwordHash)) return 3;
            if (!string.IsNullOrEmpty(inviteCode) && inviteCode.Length != 6) return 20;
            lock (gate)
            {
                if (byName.ContainsKey(account)) return 1;
                var a = new Account
                {
                    Name = account, PasswordHash = passwordHash.ToLowerInvariant(), Phone = phone ?? account,
                    IdNumber = idNumber ?? "", RealName = realName ?? "", InviteCode = inviteCode ?? "", RoleId = RoleIdOf(account)
                };
                byName[account] = a;
                if (!string.IsNullOrEmpty(openId)) LinkOpenId(openId, account);
                return 0;
            }
        }

        public bool Exists(string account) { lock (gate) return account != null && byName.ContainsKey(account); }

        public Account Get(string account) { lock (gate) return account != null && byName.TryGetValue(account, out var a) ? a : null; }

        /// <summary>Checks a login (LoginMessage: 0 ok, 1 no such account, 2 wrong password); on success draws a new account rand.</summary>
        public byte CheckLogin(string account, string passwordHash)
        {
            lock (gate)
            {
                if (account == null || !byName.TryGetValue(account, out var a)) return 1;
                if (string.IsNullOrEmpty(passwordHash) || !string.Equals(a.PasswordHash, passwordHash, StringComparison.OrdinalIgnoreCase)) return 2;
                NewRand(a);
                return 0;
            }
        }

        /// <summary>Marks a login that was proven another way (a token linked to the account): draws a new account rand.</summary>
        public void Touch(string account) { lock (gate) if (byName.TryGetValue(account, out var a)) NewRand(a); }

        void NewRand(Account a) { a.Rand = (uint)rng.Next(1, int.MaxValue); }

        /// <summary>Change (old password given) or forget (old password empty, proven by the phone code) password.
        /// ChangePasswordMessage: 0 ok, 1 no such account, 2 old password wrong, 3 other error.</summary>
        public byte ChangePassword(string account, string oldHash, string newHash, bool needOld)
        {
            lock (gate)
            {
                if (account == null || !byName.TryGetValue(account, out var a)) return 1;
                if ((needOld || !string.IsNullOrEmpty(oldHash)) && !string.Equals(a.PasswordHash, oldHash ?? "", StringComparison.OrdinalIgnoreCase)) return 2;
                if (!IsPasswordHash(newHash)) return 3;
                a.PasswordHash = newHash.ToLowerInvariant();
                return 0;
            }
        }

        /// <summary>Role id of an account: stable for the account name (derived from it), remembered for AccountOfRole.</summary>
        public uint RoleIdOf(string account)
        {
            if (account == null) return 0;
            lock (gate)
            {
                if (roleOf.TryGetValue(account, out var id)) return id;
                uint h = 2166136261;
                foreach (var c in System.Text.Encoding.UTF8.GetBytes(account)) h = (h ^ c) * 16777619;
                id = 100000 + h % 89900000;
                while (accountOf.ContainsKey(id)) id++;
                roleOf[account] = id; accountOf[id] = account;
                return id;
            }
        }

        /// <summary>The account rand of the last successful login (0 before any).</summary>
        public uint RandOf(string account) { lock (gate) return account != null && byName.TryGetValue(account, out var a) ? a.Rand : 0; }

        public string AccountOfRole(uint roleId) { lock (gate) return accountOf.TryGetValue(roleId, out var a) ? a : null; }

        public void SetVerified(uint roleId, byte value) { lock (gate) verified[roleId] = value; }

        public byte VerifiedOf(uint roleId) { lock (gate) return verified.TryGetValue(roleId, out var v) ? v : (byte)0; }

        /// <summary>Records the real name and ID number sent with a real-name check.</summary>
        public void SetIdentity(uint roleId, string realName, string idNumber)
        {
            lock (gate)
                if (accountOf.TryGetValue(roleId, out var n) && byName.TryGetValue(n, out var a)) { a.RealName = realName; a.IdNumber = idNumber; }
        }

        /// <summary>Ties a UChain openId to an account.</summary>
        public void LinkOpenId(string openId, string account)
        {
            lock (gate)
            {
                openIds[openId] = account;
                if (byName.TryGetValue(account, out var a)) a.OpenId = openId;
            }
        }

        public string AccountOfOpenId(string openId) { lock (gate) return openId != null && openIds.TryGetValue(openId, out var a) ? a : null; }

        /// <summary>Remembers the last OAuth token seen for an openId.</summary>
        public void SetToken(string openId, string token) { lock (gate) tokens[openId] = token; }

        public string TokenOf(string openId) { lock (gate) return openId != null && tokens.TryGetValue(openId, out var t) ? t : null; }

        public string[] Names() { lock (gate) return byName.Keys.ToArray(); }
    }
}
