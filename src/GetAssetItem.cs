/*
 * Keeps a list of sAsset entries with at most one entry per m_MaxId. AddAsset skips an id that is
 * already present. DeleteAsset removes the matching entry only after FindAsset confirms it exists.
 */
using System.Collections.Generic;

public class sAsset {
    public uint m_MaxId;
    public int m_id;
    public int m_index;
    public sAsset() { }
    public sAsset(uint maxid,int id,int index) {
        m_MaxId = maxid;
        m_id = id;
        m_index = index;
    }
}

public class AssetData {
    public List<sAsset> m_VehicleList;

    public AssetData() {
        m_VehicleList = new List<sAsset>();
    }

    public bool FindAsset(uint maxid) {
        for (int i = 0; i < m_VehicleList.Count; ++i) {
            if (m_VehicleList[i].m_MaxId == maxid) {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Returns the position of the first entry with this m_MaxId and throws if none matches, so
    /// callers check FindAsset first, as DeleteAsset does.
    /// </summary>
    public int GetAssetIndexByMaxid(uint maxid) {
        for (int i = 0; i < m_VehicleList.Count; ++i) {
            if (m_VehicleList[i].m_MaxId == maxid) {
                return i;
            }
        }
        throw new System.Exception("Find Vehicle Error");
    }

    public void AddAsset(sAsset Ass) {
        if (!FindAsset(Ass.m_MaxId)) {
            m_VehicleList.Add(Ass);
        }
    }

    public void DeleteAsset(sAsset Ass) {
        if (FindAsset(Ass.m_MaxId)) {
            m_VehicleList.RemoveAt(GetAssetIndexByMaxid(Ass.m_MaxId));
        }
    }
}
