// Stand-in for the game's gateway (not the real one): the per-role state it keeps in memory.
using System;
using System.Collections.Generic;

namespace GameServer
{
    /// <summary>ACET amounts: whole part + point part, the point part in 1e-7 units (client: point.ToString("0000000")).</summary>
    public static class Money
    {
        public const long Unit = 10000000L;
        public static long Of(uint whole, uint point) => whole * Unit + point;
        public static long Of(double acet) => (long)Math.Round(acet * Unit);
        public static uint Whole(long units) => (uint)(units / Unit);
        public static uint Point(long units) => (uint)(units % Unit);
    }

    public class BagItem
    {
        public uint Slot, ItemId, Num, Remain, UniqueId, StartTime; // ItemId in decimal, e.g. 70040001
    }

    public class MailAttachment
    {
        public byte Type; // EmailAccess: 1 item, 2 vehicle, 4 gold, 5 game points, 6 ACET
        public uint[] Param = new uint[4]; // item: [num, itemId]; vehicle: [assetId]; gold/points: [n]; ACET: [whole, point]
        public MailAttachment() { }
        public MailAttachment(byte type, uint p0, uint p1 = 0, uint p2 = 0, uint p3 = 0) { Type = type; Param = new[] { p0, p1, p2, p3 }; }
    }

    public class Mail
    {
        public uint Id, BoxType = 1, SendTime, ExistTime = 30 * 86400;
        public byte Status = 1; // 1 unread, 2 read, 3 attachments taken
        public string Title = "", Content = "";
        public List<MailAttachment> Attachments = new List<MailAttachment>();
        public bool HasAttachment => Attachments.Count > 0 && Status != 3;
    }

    public class WalletLog
    {
        public ulong OrderId;
        public uint Time, Acet, AcetPoint, SenderRole, TargetRole;
        public byte Type, Status; // type 0 transfer out / 1 transfer in; status 4 done, 5 failed
        public string Sender = "", Target = "";
    }

    public class Wallet
    {
        public string Address;          // null until created
        public string TradePassword;    // MD5 hex as the client sends it
        public int WrongTries;
        public uint LastTargetRole;     // from the last query (handle 6)
        public string LastTarget;
        public List<WalletLog> Log = new List<WalletLog>();
        public bool Opened => Address != null;
    }

    /// <summary>One garage: open flag, mechanic-arm (item) timer, vehicle build.</summary>
    public class Garage
    {
        public bool Open;
        public DateTime? ItemEnd;        // item production running until
        public byte ItemIndex;
        public bool ItemNotified;
        public int Vehicle = -1;         // vehicle index being built / built, -1 none
        public DateTime VehicleEnd;
        public bool VehicleNotified;
    }

    /// <summary>Mopping-up ("King return") mission state.</summary>
    public class Mission
    {
        public int Vehicle = -1;         // acecomeback index, -1 idle
        public DateTime End;
        public bool Notified;
    }

    public class DayLog
    {
        public uint Date;                // yyyymmdd
        public uint GamePoint;           // points gained that day
        public long AcetGain;            // ACET gained that day (units)
    }

    public class Role
    {
        public uint RoleId;
        public string Account = "";
        public ulong BigAccountId;
        public string Name = "";
        public byte Level = 1, Avatar, Force, RenameCount, IdCardVerify;
        public uint Acet, AcetPoint, Gold, GamePoint;
        public ulong ReaderCoin;
        public ulong ExitAvatar;
        public bool FirstGame = true, CdkActive, InBackground;
        public string InviteCode = "";   // this role's own code (6 chars)
        public string InvitedBy = "";    // code given at lobby entry
        public List<BagItem> Bag = new List<BagItem>();
        public List<Mail> Mails = new List<Mail>();
        public Wallet Wallet = new Wallet();
        public Garage[] Garages = { new Garage { Open = true }, new Garage(), new Garage(), new Garage(), new Garage() };
        public Mission Mission = new Mission();
        public List<uint> Vehicles = new List<uint>();   // asset id * 10000 + serial
        public HashSet<string> GiftCodesUsed = new HashSet<string>();
        public HashSet<uint> LotteryDrawn = new HashSet<uint>();
        public List<DayLog> Days = new List<DayLog>();
        public uint GoldLock; public long AcetLock;       // money held by auction bids
        public uint PingTime;
        // last values sent to the client (for the 42004 pushes)
        internal uint[] Sent;

        public long AcetUnits
        {
            get => Money.Of(Acet, AcetPoint);
            set { if (value < 0) value = 0; Acet = Money.Whole(value); AcetPoint = Money.Point(value); }
        }

        /// <summary>Wallet balance = the role's ACET.</summary>
        public long Balance => AcetUnits;

        public int BagCount(uint itemId) { int n = 0; foreach (var b in Bag) if (b.ItemId == itemId) n += (int)b.Num; return n; }
    }
}
