// The names joined from other versions of the program: events, the gift-code reply, the login packet.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test drives one layer through the running host: a socket result delivered to a scene
/// component, a byte array parsed into a reply object, and a scene-built object serialized back to
/// bytes.
/// </summary>
public class JoinTests
{
    [Fact]
    public void AlreadyLoggedInReachesLoginErrorUntilItsListenerIsRemoved()
    {
        TestHost.EnterLobby();
        LoginError error = TestHost.On<LoginError>();
        // The result is set before any LOGIN_ROLE is queued, so both dispatches below see the same
        // value.
        BattleSocketMsg.Ins.m_BRL.m_btHandleResult = 2;   // 用户已经在线

        // With the listener off, the frame must still drain the queue while bGoLogin stays false,
        // so the message is consumed but reaches no handler.
        error.enabled = false;   // OnDisable removes the listeners
        BattleSocketMsg.Ins.m_Info.Enqueue(BattleSockeInfo.LOGIN_ROLE);
        Engine.Frame();
        Assert.Empty(BattleSocketMsg.Ins.m_Info);
        Assert.False(LoginError.bGoLogin);

        // Once re-enabled, the same queued message must set bGoLogin, and the engine must then end
        // with Login as the last loaded scene.
        error.enabled = true;
        BattleSocketMsg.Ins.m_Info.Enqueue(BattleSockeInfo.LOGIN_ROLE);
        Engine.Frame();
        Assert.True(LoginError.bGoLogin);
        Assert.True(Engine.RunUntil(() => Engine.LoadedScenes[Engine.LoadedScenes.Count - 1] == "Login"));
    }

    [Fact]
    public void GiftCodeReplyReadsItsFourAndTwoByteFieldsAtTheirWidth()
    {
        var body = new List<byte>();
        // Four ushorts lead the body, the first being 42008 and the rest zero, so the fields under
        // test start at byte 8.
        foreach (ushort h in new ushort[] { 42008, 0, 0, 0 })
            body.AddRange(BitConverter.GetBytes(h));
        body.Add(15);                                   // m_btValue: the lottery state follows
        // These two single bytes must be read as bytes, or every later field shifts.
        body.Add(2);
        body.Add(1);
        // 70000 does not fit a ushort, so a 2-byte read would give 70000 - 65536 = 4464.
        body.AddRange(BitConverter.GetBytes(70000u));   // m_dwValue
        body.AddRange(BitConverter.GetBytes(300u));     // m_dwGiftCodeID
        // 260 is above a byte's 255, so a 1-byte count read would give 4 entries.
        body.AddRange(BitConverter.GetBytes((ushort)260));
        // Each entry is five uints (20 bytes) starting with 1000 + i, so entry 259 holds 1259 and
        // proves the last row is read at its offset.
        for (uint i = 0; i < 260; i++)
            foreach (uint v in new uint[] { 1000 + i, 1, 5, 0, 0 })
                body.AddRange(BitConverter.GetBytes(v));

        BattleReceviceGift gift = new Converter().ByteToBRGC(body.ToArray());

        Assert.Equal(70000u, gift.m_dwValue);
        Assert.Equal(300u, gift.m_dwGiftCodeID);
        Assert.Equal(260, gift.m_Len_ListGiftCode);
        Assert.Equal(260, gift.m_ListGiftCodeState.Count);
        Assert.Equal(1259u, gift.m_ListGiftCodeState[259].dwGiftCodeID);
    }

    [Fact]
    public void LoginPacketFromTheLoginSceneHasTheWireWidths()
    {
        TestHost.NewGame();
        Scenes.Build("Login");
        Engine.Frame();   // Start fills the packet
        LoginAndCreate login = TestHost.On<LoginAndCreate>();
        login.SetLoginAmount("13800000000");
        login.SetLoginPassword("abc12345");
        object info = typeof(LoginAndCreate).GetField("m_Login", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(login);

        byte[] bytes = new Converter().SomeObjetToByte(info, SockeInfo.LOGIN);

        // The MAC string is the only variable-width part, so the expected length is 99 fixed bytes
        // plus its UTF-8 byte count.
        int mac = Encoding.UTF8.GetByteCount(NetworkInfo.GetMacAddress());
        Assert.Equal(99 + mac, bytes.Length);   // 111 bytes with a 12-character MAC
        Assert.Equal(22001, BitConverter.ToUInt16(bytes, 2));
        Assert.Equal(1, BitConverter.ToUInt16(bytes, 10));    // u16 centerType
        Assert.Equal(2, BitConverter.ToUInt16(bytes, 12));    // u16 platformType
        // Strings are a u16 byte count followed by UTF-8: 11 at offset 14, the digits at 16..26,
        // so the next string's count sits at 27.
        Assert.Equal(11, BitConverter.ToUInt16(bytes, 14));   // str16 account
        Assert.Equal("13800000000", Encoding.UTF8.GetString(bytes, 16, 11));
        Assert.Equal(32, BitConverter.ToUInt16(bytes, 27));   // str16 password: MD5 hex
        // The fixed tail is measured from the end because the variable-length MAC string comes
        // before it.
        int tail = bytes.Length - 27;                          // i64 bigAccount .. u32 expired
        Assert.Equal(20180319L, BitConverter.ToInt64(bytes, tail + 8));
        Assert.Equal(1, bytes[tail + 22]);                     // phoneLogin
    }
}
