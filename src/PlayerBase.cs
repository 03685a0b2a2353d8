/*
 * Holds the player's saved state: currency, stamina, items, weapons, gifts, tutorial flags,
 * motorcycles and levels. Every value is read and written through DataSaveManager under fixed
 * "moto_" keys. Init loads everything. On the first launch it builds four motorcycles and one
 * locked level per road template, then unlocks only the first. On later launches it rebuilds the
 * lists from comma-separated strings. Most changers, such as m_UseGold and UsePhysical, only alter
 * memory until a matching Save method is called. The weapon setters and SetMoteLevel save at once.
 * MotoItem and LevelItem write themselves with ToString and read back through Set and m_Set.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerBase
{
    public List<MotoItem> m_lMotaItmes = new List<MotoItem>();                              //摩托车装备信息数组
    public List<LevelItem> m_lLevelItems = new List<LevelItem>();                           //关卡解锁信息数组
    public int m_nGold;                                                                     //金币
    public int m_nStar;                                                                     //星星
    public int m_nPhysical;                                                                 //体力
    public int m_nCurrentMotoIndex;                                                         //当前摩托车索引，对应摩托车数组m_lMotaItmes 
    public int m_nChangerMapIndex;                                                          //当前选择的关卡
    public int[] m_nItemsCount;                                                             //道具数量
    public int m_nGetPhysiclTime;                                                           //体力恢复点时间
    public int m_nMaxPhyscil;                                                               //体力最大值
    public int m_nGetFreeGift;                                                              //每日免费礼物时间
    public int m_nBuyNewGift;                                                               //新手礼包时间
    public int[] m_nGetGiftLevel;                                                           //每个阶段礼包时间
    public int m_nWeaponIndex;                                                              //当前武器索引，对应常量（Comm）里的武器名称和解锁金币  
    public int[] m_WeaponIsBuy;                                                             //购买武器信息，对应常量（Comm）里的武器解锁金币
    public int m_IsTutorial;                                                                //是否生成教学底图  
    public int m_IsTutorialUpdate;                                                          //是否更新教学信息  
    public int m_TutorialIndex;                                                             //指示ICON 教学索引
    public int m_TutorialPos;                                                               //教学面板人物位置

    #region 数据初始化
    /// <summary>
    /// Order matters. ReadItemCount must come before the first-launch branch, because that branch
    /// writes m_nItemsCount[0] and calls SaveItemCount. GetPhyscilMax must come before EnergyInit,
    /// because UsePhysical caps stamina at m_nMaxPhyscil.
    /// </summary>
    public void Init()
    {
        m_ReadCurrency();                                                                             //读取金币和体力
        ReadItemCount();                                                                              //读取道具信息
        ReadGiftInfo();                                                                               //读取礼包信息
        ReadGiftLevelInfo();                                                                          //读取关卡礼包时间
        m_ReadWeaponIsBuy();                                                                          //读取武器信息
        // Each Get below falls back to its default, such as 19 for the weapon index or 30 for the
        // tutorial index, when no file exists yet.
        m_nWeaponIndex = SingletonNoMono<DataSaveManager>.Instance.Get<int>("moto_weapon_index", 19);  //读取武器信息
        m_IsTutorial = SingletonNoMono<DataSaveManager>.Instance.Get<int>("moto_tutroial_index", 0);    //读取生成教学底图
        m_IsTutorialUpdate = SingletonNoMono<DataSaveManager>.Instance.Get<int>("moto_tutroialupdate_index", 0);  //读取是否更新教学信息  
        m_TutorialIndex = SingletonNoMono<DataSaveManager>.Instance.Get<int>("moto_tutroial", 30);                //读取生成教学底图
        m_TutorialPos = SingletonNoMono<DataSaveManager>.Instance.Get<int>("moto_tutroial_pos", 0);               //读取教学面板人物位置 
        // moto_init reads 0 only when its file does not exist. Saving 1 first means this setup
        // runs once.
        if (SingletonNoMono<DataSaveManager>.Instance.Get<int>("moto_init", 0) == 0)                          //是否第一次启动游戏
        {
            SingletonNoMono<DataSaveManager>.Instance.Save<int>("moto_init", 1);
            MotoItem item1 = new MotoItem();
            item1.m_nID = 1; item1.m_nState = 0; item1.m_nLevel = 1; item1.m_nExperience = 0;
            item1.InitTemplate();
            m_lMotaItmes.Add(item1);
            MotoItem item2 = new MotoItem();
            item2.m_nID = 2; item2.m_nState = 0; item2.m_nLevel = 1; item2.m_nExperience = 0;
            item2.InitTemplate();
            m_lMotaItmes.Add(item2);
            MotoItem item3 = new MotoItem();
            item3.m_nID = 3; item3.m_nState = 0; item3.m_nLevel = 1; item3.m_nExperience = 0;
            item3.InitTemplate();
            m_lMotaItmes.Add(item3);
            MotoItem item4 = new MotoItem();
            item4.m_nID = 4; item4.m_nState = 0; item4.m_nLevel = 1; item4.m_nExperience = 0;
            item4.InitTemplate();
            m_lMotaItmes.Add(item4);
            m_nGold = 0;
            // Gold and the first item count are forced to 0 here, even though ReadItemCount gives
            // item 0 a default of 1.
            m_nItemsCount[0] = 0;
            SaveCurrency();
            SaveItemCount();
            m_nCurrentMotoIndex = 0;
            // One LevelItem is made per road template, all with state 2 (locked). Index 0 is then
            // set to state 0, which needs at least one template.
            for (int i = 0; i < Client.m_GetInstance().m_RoadTemplateManager.m_List.Count; i++)                               //关卡信息初始化
            {
                LevelItem item = new LevelItem();
                item.m_nID = Client.m_GetInstance().m_RoadTemplateManager.m_List[i].m_nId;
                item.m_nState = 2;
                item.m_nTime = 0;
                item.m_nFinishFlag = 0;
                item.InitTemplate();
                m_lLevelItems.Add(item);
            }
            m_lLevelItems[0].m_nState = 0;
            SaveMotoItem();
            SaveMapLevel();                                                                                               //关卡信息保存
        }
        else
        {
            // A motorcycle with state 2 becomes the current one, and a later match overwrites an
            // earlier one. If none has state 2, m_nCurrentMotoIndex keeps its default of 0.
            int n = SingletonNoMono<DataSaveManager>.Instance.Get<int>("moto_itecount", 0);
            for (int i = 0; i < n; i++)
            {
                MotoItem item = new MotoItem();
                // A missing key gives an empty string. Split then yields one element, so Set logs
                // an error and the item keeps zero fields.
                string[] s = SingletonNoMono<DataSaveManager>.Instance.Get<string>("moto_ite" + i, string.Empty).Split(',');
                item.Set(s);
                item.InitTemplate();
                m_lMotaItmes.Add(item);
                if (item.m_nState == 2)
                {
                    m_nCurrentMotoIndex = i;
                }
            }
            n = SingletonNoMono<DataSaveManager>.Instance.Get<int>("moto_levelItecount", 0);
            for (int i = 0; i < n; i++)                                                                                      //读取关卡信息
            {
                LevelItem item = new LevelItem();
                string[] s = SingletonNoMono<DataSaveManager>.Instance.Get<string>("moto_levelItem" + i, string.Empty).Split(',');
                item.m_Set(s);
                item.InitTemplate();
                m_lLevelItems.Add(item);
            }
        }
        // Both run after the lists are loaded. EnergyInit may add regenerated stamina and save
        // currency.
        GetPhyscilMax();
        EnergyInit();
    }
    #endregion

    #region 读取货币体力
    public void m_ReadCurrency()
    {
        m_nGold = SingletonNoMono<DataSaveManager>.Instance.Get<int>("moto_currency_gold", 0);
        m_nStar = SingletonNoMono<DataSaveManager>.Instance.Get<int>("moto_currency_star", 0);
        m_nPhysical = SingletonNoMono<DataSaveManager>.Instance.Get<int>("moto_currency_physical", 0);
    }
    #endregion

    #region 武器操作
    public void m_ReadWeaponIsBuy()
    {
        // There are six weapon slots, stored under moto_weaponisbuy_0 to moto_weaponisbuy_5.
        m_WeaponIsBuy = new int[6];
        for (int i=0;i<m_WeaponIsBuy.Length;i++)
        {
            m_WeaponIsBuy[i] = SingletonNoMono<DataSaveManager>.Instance.Get<int>(string.Format("moto_weaponisbuy_{0}",i),0);
        }
    }
    public void m_SetWeaponEquip(int value)
    {
        m_nWeaponIndex = value;
        SingletonNoMono<DataSaveManager>.Instance.Save<int>("moto_weapon_index", value);
    }
    public void m_SetWeaponIsBuy(int value, int index)
    {
        m_WeaponIsBuy[index] = value;
        SingletonNoMono<DataSaveManager>.Instance.Save<int>(string.Format("moto_weaponisbuy_{0}",index), value);
    }
    #endregion

    #region 金币
    /// <summary>  摩托车消耗金币  
    /// /// </summary>  
    /// <param name="gold">金币数量</param>  
    public void m_UseGold(int gold)
    {
        // gold is a signed change, and a result below zero is clamped to 0. For example, 30 plus
        // -50 gives 0. The change is not saved here.
        if (m_nGold + gold >= 0)
        {
            m_nGold += gold;
        }
        else
        {
            m_nGold = 0;
        }
    }
    /// <summary>  摩托车消耗星星  
    /// /// </summary>  
    /// <param name="star">星星数量</param>  
    public void UseStar(int star)
    {
        // Unlike gold, stars are not clamped, so a negative change can leave m_nStar below zero.
        m_nStar += star;
    }
    #endregion

    #region 体力
    public void GetPhyscilMax()
    {
        m_nMaxPhyscil = SingletonNoMono<DataSaveManager>.Instance.Get<int>("moto_max_physicl", Comm.PHYSICL_MAX);
    }
    public void SavePhysiclMax()
    {
        SingletonNoMono<DataSaveManager>.Instance.Save<int>("moto_max_physicl", m_nMaxPhyscil);
    }
    /// <summary>  摩托车消耗体力  
    /// /// </summary>  
    /// <param name="physical">体力数量</param>  
    public void UsePhysical(int physical, int type = 0)
    {
        // physical is a signed change, and a result below zero is clamped to 0. With type 0 the
        // result is also capped at the maximum, while any other type may exceed it. For example,
        // with max 30 and current 28, +5 gives 30 with type 0 and 33 otherwise.
        if (m_nPhysical + physical >= 0)
        {
            m_nPhysical += physical;
        }
        else
        {
            m_nPhysical = 0;
        }
        if (type == 0 && m_nPhysical > m_nMaxPhyscil)
        {
            m_nPhysical = m_nMaxPhyscil;
        }
    }
    #endregion

    #region 货币保存
    /// <summary>
    /// 货币保存
    /// </summary>
    public void SaveCurrency()
    {
        SingletonNoMono<DataSaveManager>.Instance.Save<int>("moto_currency_gold", m_nGold);                 //金币保存
        SingletonNoMono<DataSaveManager>.Instance.Save<int>("moto_currency_star", m_nStar);                   //星星保存
        SingletonNoMono<DataSaveManager>.Instance.Save<int>("moto_currency_physical", m_nPhysical);          //体力保存
    }
    #endregion

    #region 解锁关卡
    public void IsOpenNextLevel()
    {
        // Nothing is unlocked while any level before the chosen one is still locked.
        for (int i = 0; i < m_nChangerMapIndex; i++)
        {
            if (m_lLevelItems[i].m_nState == 2)
            {
                return;
            }
        }
        // The scan moves forward from the level after the chosen one. It unlocks the first locked
        // level it meets and stops at a level that is open but not won, or at the end of the list.
        // For example, chosen 2, level 3 won and level 4 locked unlocks level 4. The result is not
        // saved here.
        for (int i = 1; i < m_lLevelItems.Count; i++)
        {
            int index = m_nChangerMapIndex + i;
            if (index < m_lLevelItems.Count)
            {
                if (m_lLevelItems[index].m_nState == 2)
                {
                    m_lLevelItems[index].m_nState = 0;
                    return;
                }
                else if (!m_lLevelItems[index].m_IsWin())
                {
                    return;
                }
            }
            else
            {
                return;
            }
        }
    }
    #endregion

    #region 摩托车信息保存
    public void SaveMotoItem()
    {
        // The count is saved first, because Init reads exactly that many moto_ite keys back.
        SingletonNoMono<DataSaveManager>.Instance.Save<int>("moto_itecount", m_lMotaItmes.Count);
        for (int i = 0; i < m_lMotaItmes.Count; i++)
        {
            SingletonNoMono<DataSaveManager>.Instance.Save<string>("moto_ite" + i, m_lMotaItmes[i].ToString());
        }
    }
    #endregion

    #region 关卡信息保存
    public void SaveMapLevel()
    {
        SingletonNoMono<DataSaveManager>.Instance.Save<int>("moto_levelItecount", m_lLevelItems.Count);
        for (int i = 0; i < m_lLevelItems.Count; i++)
        {
            SingletonNoMono<DataSaveManager>.Instance.Save<string>("moto_levelItem" + i, m_lLevelItems[i].ToString());
        }
    }
    #endregion

    #region 道具信息保存
    public void ReadItemCount()
    {
        // The array length follows Comm.ITEM_PRICE. The key text includes a space before the
        // index, and the read and save keys must stay identical. Item 0 defaults to 1, the others
        // to 0.
        m_nItemsCount = new int[Comm.ITEM_PRICE.Length];
        for (int i = 0; i < m_nItemsCount.Length; i++)
        {
            if (i == 0)
            {
                m_nItemsCount[i] = SingletonNoMono<DataSaveManager>.Instance.Get<int>("moto_items_count_ " + i, 1);
            }
            else
            {
                m_nItemsCount[i] = SingletonNoMono<DataSaveManager>.Instance.Get<int>("moto_items_count_ " + i, 0);
            }
        }
    }
    public void SaveItemCount()
    {
        for (int i = 0; i < m_nItemsCount.Length; i++)
        {
            SingletonNoMono<DataSaveManager>.Instance.Save<int>("moto_items_count_ " + i, m_nItemsCount[i]);
        }
    }
    #endregion

    #region 获取当前摩托车模板
    public MotoTemplate GetCurrentTemplate()
    {
        // Uses m_nCurrentMotoIndex as an index into m_lMotaItmes, so it needs to be in range.
        return m_lMotaItmes[m_nCurrentMotoIndex].m_nTemplate;
    }
    #endregion

    #region 体力时间
    public void SaveTime()
    {
        System.DateTime time = System.DateTime.Now;
        // The timestamp is whole seconds from 1970-01-01 08:00 to local DateTime.Now, stored as an
        // int. UpDateEnergy adds it back to the same base.
        System.DateTime startTime = new System.DateTime(1970, 1, 1, 8, 0, 0);
        System.TimeSpan tiemSpan = time - startTime;
        SingletonNoMono<DataSaveManager>.Instance.Save<int>("moto_physicl_time", (int)(tiemSpan.TotalSeconds));
        m_nGetPhysiclTime = (int)tiemSpan.TotalSeconds;
    }
    public System.TimeSpan UpDateEnergy()
    {
        System.DateTime time = System.DateTime.Now;
        System.DateTime startTime = new System.DateTime(1970, 1, 1, 8, 0, 0);
        startTime = startTime.AddSeconds(m_nGetPhysiclTime);
        System.TimeSpan tiemSpan = time - startTime;
        // add is the number of whole regeneration periods that have passed. For example, with a
        // period of 300 and 700 s elapsed, add is 2. SaveTime then resets the stamp to now, so the
        // 100 s left over are dropped.
        int add = (int)(tiemSpan.TotalSeconds / Comm.PHYSICL_ADD_TIME);
        if (add > 0)
        {
            // Stamina is only added while below the maximum, and UsePhysical type 0 caps the
            // result. The stamp is reset even when nothing is added.
            if (m_nPhysical < m_nMaxPhyscil)
            {
                UsePhysical(add);
            }
            SaveTime();
            SaveCurrency();
        }
        else if (add < 0)
        {
            SaveTime();
        }
        // The elapsed span since the stamp is returned so callers can read it.
        return tiemSpan;
    }
    public void EnergyInit()
    {
        m_nGetPhysiclTime = SingletonNoMono<DataSaveManager>.Instance.Get<int>("moto_physicl_time", 0);
        // A stamp of 0 means none was stored. This fills stamina by Comm.PHYSICL_MAX, capped at
        // the maximum, and starts the clock.
        if (m_nGetPhysiclTime == 0)
        {
            UsePhysical(Comm.PHYSICL_MAX);
            SaveCurrency();
            SaveTime();
        }
        else
        {
            UpDateEnergy();
        }
    }
    #endregion

    #region 礼物
    public void ReadGiftInfo()
    {
        m_nGetFreeGift = SingletonNoMono<DataSaveManager>.Instance.Get<int>("moto_free_gift", 0);
        m_nBuyNewGift = SingletonNoMono<DataSaveManager>.Instance.Get<int>("moto_new_gift", 0);
    }
    public void SaveGiftInfo()
    {
        SingletonNoMono<DataSaveManager>.Instance.Save<int>("moto_free_gift", m_nGetFreeGift);
        SingletonNoMono<DataSaveManager>.Instance.Save<int>("moto_new_gift", m_nBuyNewGift);
    }
    public void ReadGiftLevelInfo()
    {
        // There are six gift levels, stored as moto_level_gift0 to moto_level_gift5.
        m_nGetGiftLevel = new int[6];
        for (int i = 0; i < m_nGetGiftLevel.Length; i++)
        {
            m_nGetGiftLevel[i] = SingletonNoMono<DataSaveManager>.Instance.Get<int>("moto_level_gift" + i, 0);
        }
    }
    public void SaveGiftLevelInfo()
    {
        for (int i = 0; i < m_nGetGiftLevel.Length; i++)
        {
            SingletonNoMono<DataSaveManager>.Instance.Save<int>("moto_level_gift" + i, m_nGetGiftLevel[i]);
        }
    }
    #endregion

    #region 摩托车升级
    public void SetMoteLevel(int nExp)
    {
        int curLevel = m_lMotaItmes[m_nCurrentMotoIndex].m_nLevel;
        // The thresholds are indexed by level minus one. Once the level goes past the table,
        // experience is no longer added.
        if (curLevel - 1 >= m_lMotaItmes[m_nCurrentMotoIndex].m_nTemplate.m_nExp_Update.Length)
        {
            return;
        }
        int exp = m_lMotaItmes[m_nCurrentMotoIndex].m_nExperience;
        int maxExp = m_lMotaItmes[m_nCurrentMotoIndex].m_nTemplate.m_nExp_Update[curLevel - 1];
        // At most one level is gained per call. For example, level 1, exp 80, a gain of 50 and a
        // threshold of 100 give level 2 with exp 30, even if that 30 already meets the next
        // threshold.
        if (exp + nExp >= maxExp)
        {
            m_lMotaItmes[m_nCurrentMotoIndex].m_nLevel++;
            m_lMotaItmes[m_nCurrentMotoIndex].m_nExperience = exp + nExp - maxExp;
        }
        else
        {
            m_lMotaItmes[m_nCurrentMotoIndex].m_nExperience = exp + nExp;
        }
        // Only the current motorcycle's entry is saved, straight away.
        SingletonNoMono<DataSaveManager>.Instance.Save<string>("moto_ite" + m_nCurrentMotoIndex, m_lMotaItmes[m_nCurrentMotoIndex].ToString());
    }
    #endregion  
}
public class MotoItem
{
    public int m_nID;                //摩托车ID
    public int m_nState;             //摩托车状态  0 -1状态
    public int m_nLevel;             //摩托车等级
    public int m_nExperience;        //当前经验
    public MotoTemplate m_nTemplate; //摩托车模板
    #region MotoItem公共函数
    /// <summary>
    /// Fetches the template by m_nID, so the ID must be set first, whether by hand or by Set.
    /// </summary>
    public void InitTemplate()
    {
        m_nTemplate = Client.m_GetInstance().m_MotoTemplateManager.m_GetTemplate(m_nID);
    }
    public override string ToString()
    {
        // Writes "id,state,level,exp", the same four-field order that Set reads back.
        return string.Format("{0},{1},{2},{3}", m_nID, m_nState, m_nLevel, m_nExperience);
    }
    public void Set(string[] data)
    {
        // Any other field count logs an error and leaves the current values unchanged.
        if (data.Length == 4)
        {
            m_nID = int.Parse(data[0]);
            m_nState = int.Parse(data[1]);
            m_nLevel = int.Parse(data[2]);
            m_nExperience = int.Parse(data[3]);
        }
        else
        {
            Debug.LogError("MotoItem数据出错"+data.Length);
        }
    }
    #endregion
}
public class LevelItem
{
    public int m_nID;                //关卡模板ID
    public int m_nState;             //关卡解锁状态 0解锁 1完成 2未解锁
    public int m_nFinishFlag;        //完成标志0.没完成，1完成
    public int m_nTime;              //完成时间
    public int m_nRanking;           //完成名次
    public RoadTemplate m_nTemplate; //地图模板
    #region LevelItem公共函数
    public void InitTemplate()
    {
        m_nTemplate = Client.m_GetInstance().m_RoadTemplateManager.m_GetTemplate(m_nID);
    }
    public override string ToString()
    {
        // Writes five fields in the same order that m_Set reads them.
        return string.Format("{0},{1},{2},{3},{4}", m_nID, m_nState, m_nFinishFlag, m_nTime, m_nRanking);
    }
    public void m_Set(string[] data)
    {
        // Any other field count logs an error and leaves the current values unchanged.
        if (data.Length == 5)
        {
            m_nID = int.Parse(data[0]);
            m_nState = int.Parse(data[1]);
            m_nFinishFlag = int.Parse(data[2]);
            m_nTime = int.Parse(data[3]);
            m_nRanking = int.Parse(data[4]);
        }
        else
        {
            Debug.LogError("LevelItem数据出错" + data.Length);
        }
    }
    public int m_GetMapId()
    {
        // The template is loaded on first use if InitTemplate has not run yet.
        if (m_nTemplate == null)
        {
            InitTemplate();
        }
        return m_nTemplate.m_nMapid;
    }
    public int m_GetLanePathId()
    {
        if (m_nTemplate == null)
        {
            InitTemplate();
        }
        return m_nTemplate.m_nLanepathid;
    }
    public int m_GetStar()
    {
        // Ranks 1 to 3 give 3, 2 or 1 stars, and finishing adds 2. For example, rank 1 and
        // finished gives 5, while rank 0 and not finished gives 0.
        int star = 0;
        if (m_nRanking <= 3 && m_nRanking > 0)
        {
            star += 4 - m_nRanking;
        }
        if (m_nFinishFlag == 1)
        {
            star += 2;
        }
        return star;
    }
    public bool m_IsWin()
    {
        // A win needs a ranking of at most 3 that is not 0, together with the finished flag set to
        // 1.
        if (m_nRanking <= 3 && m_nRanking != 0 && m_nFinishFlag == 1)
        {
            return true;
        }
        return false;
    }
    #endregion
}
