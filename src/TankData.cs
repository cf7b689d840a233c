/*
 * Keeps three queues of ReceviceGameInfo in one lazily created shared instance, reached through
 * GetInstance, and QueueClear empties all three at once.
 */
using System.Collections;
using System.Collections.Generic;

public class TankData
{
    public Queue<ReceviceGameInfo> m_queRGI;
    public Queue<ReceviceGameInfo> m_krRGI;
    public Queue<ReceviceGameInfo> m_errorRGI;
    private static TankData instance;

    /// <summary>
    /// The constructor is public, so code that calls new TankData() gets its own separate queues
    /// rather than those of the shared instance.
    /// </summary>
    public TankData()
    {
        m_queRGI = new Queue<ReceviceGameInfo>();
        m_krRGI = new Queue<ReceviceGameInfo>();
        m_errorRGI = new Queue<ReceviceGameInfo>();
    }
    public static TankData GetInstance()
    {
        if (instance == null)
        {
            instance = new TankData();
        }
        return instance;
    }

    public void WriteCode(int code)
    {
    }
    //清除队列数据
    public void QueueClear()
    {
        m_queRGI.Clear();
        m_krRGI.Clear();
        m_errorRGI.Clear();
    }
}
