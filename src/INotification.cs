/*
 * Local notifications: schedule by integer id at a trigger time, optionally repeating, then cancel
 * by id or clear all.
 */
using System;

/// <summary>
/// 本地通知
/// </summary>
public interface INotification : IDisposable
{
    void Register(int id, string name, string title, string content, DateTime triggerTime, bool repeat);
    void Unregister(int id);
    void ClearAll();
}

/// <summary>
/// 通知类型
/// </summary>
public enum NotificationType
{
    GET_TANK = 1,
}
