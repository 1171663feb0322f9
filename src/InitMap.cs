/*
 * Runs a level's zombie waves. Start resets the DLeve counters, rolls each wave's total from its
 * From–To range, then polls InitExport every 0.5 s. A wave starts only when no spawner is left
 * under ExportPool and no zombie is alive. Starting a wave shows the round number or final
 * warning, applies the wave's trial gun, fills ZombieList with per-type counts through LoadZombie
 * and instantiates spawner prefabs at a random set of export positions. GetZombie hands out one
 * prefab per call from that list and updates the live and created counters.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// Holds one zombie type in the current wave: its loaded prefab, how many are left to hand out, and
/// the variant chances compared against a 0–99 roll.
/// </summary>
public class ZombieObj
{
    public GameObject Zombie;
    public int Number;
    public float RewardProb;
    public float DespairProb;
    public float AngryProb;
}
/// <summary>
/// Holds the ExportPos entry a spawner is placed at and the delay written to its outDelay.
/// </summary>
public class ExportConf
{
    public int Index;
    public float Interval;
}

public class InitMap : MonoBehaviour
{
    public GameObject ZombieExport;
    public Vector2[] ExportPos;

    /// <summary>
    /// GetZombie steps this by 0.01 on each call and wraps it from 100 back to 80.
    /// </summary>
    public float DefaulZombieZ = 80;
    /// <summary>
    /// Start overwrites this with the number of waves in the level data.
    /// </summary>
    public int CountTotall = 2;
    public int own_gold;
    public int own_ingot;
    public float Cost_gold;
    public float Cost_ingot;



    /// <summary>
    /// Index of the next wave to start, which also equals the number of waves already started.
    /// </summary>
    private int CountNumber;
    private int ChildNumber;
    /// <summary>
    /// Zombie total of the current wave; GetZombie returns null while it is not positive.
    /// </summary>
    private int LocalCountNum;

    private List<ZombieObj> ZombieList;//循环比较出的各僵尸数量     

    private string BasePath = "Prefabs/zombies/";  //僵尸统一存储路径



    private int[] CountNum;   //跟据出怪波数记录各个波数僵尸总数

    private Transform ThisTran;

    private GameObject Warning;
    private GameObject AlertCount;



    void Start()
    {
        DefaulZombieZ = 80;
        DLeve.LeveZombieTotall = 0;
        DLeve.WillCreateNumb = 0;
        DLeve.CreatedNumb = 0;
        DLeve.LiveZombieNmb = 0;

        ZombieList = new List<ZombieObj>();
        CountTotall = DLeve.DataLeve.Leve.Length;
        CountNum = new int[CountTotall];
        this.ThisTran = this.transform;

        // Must run after CountNum is sized, since it fills one entry per wave.
        GetZombieTotall();

        InvokeRepeating("InitExport", 0, 0.5f);
        Warning = Resources.Load<GameObject>("Prefabs/Warning");
        AlertCount = Resources.Load<GameObject>("Prefabs/stRound");
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void GetZombieTotall()//出怪总数 
    {
        //动态产生每一波的总数
        for (int i = 0; i < CountTotall; i++)
        {
            int from = DLeve.DataLeve.Leve[i].TotalNum[0].From;
            int to = DLeve.DataLeve.Leve[i].TotalNum[0].To;
            // Integer Random.Range excludes the upper bound, so From 10 and To 15 yield 10 to 14;
            // equal bounds give that value.
            int ScNum = Random.Range(from, to);
            CountNum[i] = ScNum;
            DLeve.WillCreateNumb += ScNum;
        }
    }
    public GameObject GetZombie()
    {
        if (LocalCountNum <= 0) { return null; }
        if (ZombieList.Count < 1) { return null; }
        bool IsTrue = true;
        int index = 0;
        ZombieObj IObj = new ZombieObj();
        // About 79% of calls (rolls 21–99) choose only among types holding more than half of the
        // largest remaining count; the rest choose any type uniformly. For example, counts 10, 4
        // and 6 give HalfNum 5, so only the types with 10 and 6 qualify.
        int roll = Random.Range(0, 100); //出怪触发策略
        if (roll > 20) //后半部分僵尸必出
        {
            //计算出最多的然后取后半部分几率选取
            int LongNum = 0;
            foreach (ZombieObj obj in ZombieList)
            {
                if (obj.Number > LongNum)
                { 
                    LongNum = obj.Number;
                }
            }
            int HalfNum = LongNum/2;
            // The loop ends because the type with the largest count always exceeds half of it:
            // entries are added only with a positive count and removed when their last zombie is
            // taken.
            while (IsTrue)
            {
                index = Random.Range(0, ZombieList.Count);
                if (ZombieList[index].Number > HalfNum)
                {
                    IObj = ZombieList[index];
                    // Taking a type's last zombie removes it, so every entry in the list keeps a
                    // count of at least 1.
                    if(ZombieList[index].Number <= 1){
                      ZombieList.RemoveAt(index);
                    }else
                    {
                      ZombieList[index].Number--;
                    }
                    IsTrue = false;
                    break;
                }
            }
        }else
        {
            index = Random.Range(0, ZombieList.Count);
            IObj = ZombieList[index];
            if(ZombieList[index].Number <= 1){
               ZombieList.RemoveAt(index);
            }else{
             IObj.Number--;
             ZombieList[index] = IObj;
            }
        }
        // The flags are written onto the shared prefab, so all three are cleared first to stop a
        // previous draw's variant from carrying over.
        IObj.Zombie.GetComponent<zombie>().Angry = false;
        IObj.Zombie.GetComponent<zombie>().Despair = false;
        IObj.Zombie.GetComponent<zombie>().Reward = false;
        if (IObj.AngryProb > 0 || IObj.DespairProb > 0 || IObj.RewardProb > 0)
        {
            // One roll serves all three checks: angry takes precedence over despair, and reward
            // can combine with either. With AngryProb 10 and RewardProb 30, a roll of 5 gives
            // angry plus reward, while a roll of 20 gives reward only.
            int variantRoll = Random.Range(0, 100);
            if (IObj.AngryProb > 0 && variantRoll < IObj.AngryProb)
            {
                IObj.Zombie.GetComponent<zombie>().Angry = true;
            }
            else if (IObj.DespairProb > 0 && variantRoll < IObj.DespairProb)
            {
                IObj.Zombie.GetComponent<zombie>().Despair = true;
            }
            if (IObj.RewardProb > 0 && variantRoll < IObj.RewardProb)
            {
                IObj.Zombie.GetComponent<zombie>().Reward = true;
            }
        }
        // At 0.01 per zombie, the value wraps back to 80 after about 2000 zombies.
        DefaulZombieZ += 0.01f;
        if (DefaulZombieZ >= 100)
        {
            DefaulZombieZ = 80;
        }
        DLeve.LiveZombieNmb += 1;//存活僵尸数量+1
        DLeve.CreatedNumb += 1;//已创建僵尸数量+1
        return IObj.Zombie;
    }



    /// <summary>
    /// Does nothing once every wave has started, or while the previous wave's spawners or live
    /// zombies remain.
    /// </summary>
    public void InitExport() //产生出怪
    {

        ChildNumber = ThisTran.Find("ExportPool").transform.childCount;

        if (CountNumber < CountTotall && ChildNumber < 1 && DLeve.LiveZombieNmb <= 0)
        {

            // From the second wave on, the previous wave's types are dropped and unused assets are
            // released before new ones load.
            if (CountNumber > 0)
            { 
              ZombieList.Clear();
              Resources.UnloadUnusedAssets();
              System.GC.Collect();
            }

            // The last wave shows Warning instead of a round number. Other waves activate the
            // "num_N" child of the round prefab and destroy it after 1 s; for example, CountNumber
            // 2 shows "num_3".
            if (CountNumber == CountTotall - 1 && this.Warning != null )//最后一波僵尸进来时提示        
            { 
                Instantiate(this.Warning,new Vector3(0,0,0),this.transform.rotation);
            }else
            {
                int num = CountNumber + 1;
                string Str = "num_" + num.ToString();
                GameObject Go = Instantiate(AlertCount, new Vector3(0, 0, 0), this.transform.rotation) as GameObject;
                Go.transform.Find(Str).gameObject.SetActive(true);
                Destroy(Go,1);
            }

            ExportTryGun(DLeve.DataLeve.Leve[CountNumber].TryGun);//临时枪出现命令            

            LocalCountNum = CountNum[CountNumber]; //僵尸总数

            if (DLeve.DataLeve.Leve[CountNumber].Zombie.Length > 0)
            {//存储各个僵尸出现的数目          
                foreach (LeveZombie zom in DLeve.DataLeve.Leve[CountNumber].Zombie)
                {
                    // LoadZombie computes each type's share of the wave total from its Rate
                    // percentage.
                    LoadZombie(zom, LocalCountNum);
                }
            }

            //在数据中根据比率重新计算

            List<ExportConf> ConfList = GetExportConf(CountNumber);

            foreach (ExportConf obj in ConfList)
            {
                // The delay is written onto the prefab before each Instantiate, so each copy takes
                // the value set just before it.
                ZombieExport.GetComponent<export>().outDelay = obj.Interval;
                GameObject HallDor = (GameObject)Instantiate(ZombieExport, ExportPos[obj.Index], transform.rotation);
                // Parenting under ExportPool is what InitExport counts to tell that the wave's
                // spawners still exist.
                HallDor.transform.parent = ThisTran.Find("ExportPool").transform;
            }
            CountNumber++;
        }
    }
    /// <summary>
    /// Clears the trial gun fields, then fills them from a string with at least three
    /// '&amp;'-separated parts: name, type and count. An empty string, null or "null" leaves them
    /// cleared, and a non-integer third part makes int.Parse throw.
    /// </summary>
    private void ExportTryGun(string TryGunStr)
    {
        DLeve.TryGunName = null;
        DLeve.ActiveTryGunType = null;
        DLeve.ActiveTryGunNumber = 0;
        if (TryGunStr == string.Empty||TryGunStr == "null" || TryGunStr == null)
        {
            return;
        }
        string[] StrList = TryGunStr.Split('&');
        if (StrList.Length < 3)
        {
            return;
        }
        DLeve.TryGunName = StrList[0];
        DLeve.ActiveTryGunType = StrList[1];
        DLeve.ActiveTryGunNumber = int.Parse(StrList[2]);
    }
    /// <summary>
    /// Picks which export positions get a spawner. With more than three positions, a random count
    /// from 3 to all of them is chosen and that many distinct indices are drawn. With three or
    /// fewer, every position is used. Every spawner gets an interval of 2.
    /// </summary>
    private List<ExportConf> GetExportConf(int Index)
    {
        int Len = ExportPos.Length;
        int To = Len;
        List<int> ExportIndexList = new List<int>();
        List<ExportConf> ExportConfList = new List<ExportConf>();
        if (Len > 3)
        {
            To = Random.Range(3, Len+1);
     
            // The counter advances only on a new index, so duplicate draws just loop again until
            // To distinct indices are found.
            for (int i = 0; i < To; )
            {
                int local = Random.Range(0, Len);
                if (!ExportIndexList.Contains(local))
                {
                    ExportIndexList.Add(local);
                    ExportConf Conf = new ExportConf();
                    Conf.Index = local;
                    Conf.Interval = 2;
                    ExportConfList.Add(Conf);
                    i++;
                }
                else
                {
                    continue;
                }
            }

        }
        else
        {
            for (int i = 0; i < Len; i++)
            {
                ExportIndexList.Add(i);
                 ExportConf Conf = new ExportConf();
                    Conf.Index = i;
                    Conf.Interval = 2;
                    ExportConfList.Add(Conf);
            }
        }
        return ExportConfList;
    }
    /// <summary>
    /// Loads one zombie type of the wave from Resources, taking special types from the "special"
    /// folder and others from the folder of the player's current world. It then writes the type's
    /// stats from DZombie onto the prefab.
    /// </summary>
    private void LoadZombie(LeveZombie zom, float Totall)
    {
        float Num = Totall * ((float)zom.Rate / 100);
        string Path = BasePath;
        if (zom.IsSpecial > 0)
        {
             Path += "special/" + zom.Name;
        }
        else
        {
             Path += "World" + (Dplayer.PlayerLocalLeve.World) + "/" + zom.Name;
        }
        var IObj = new ZombieObj();
        IObj.Zombie = Resources.Load<GameObject>(Path);
        IObj.Zombie.GetComponent<zombie>().Attack = DZombie.GetZombieOption(zom.Name, "Atk");
        IObj.Zombie.GetComponent<zombie>().HP = DZombie.GetZombieOption(zom.Name, "Health");
        // Speed is stored negated, as Force.
        IObj.Zombie.GetComponent<zombie>().Force = DZombie.GetZombieOption(zom.Name, "Speed") * -1;
        IObj.Zombie.GetComponent<zombie>().coins = DZombie.GetZombieOption(zom.Name, "ProduceGold");
        // The count is rounded up: a wave total of 25 with Rate 10 gives 2.5, which becomes 3. The
        // rounded counts can therefore add up to more than the wave total.
        IObj.Number = Mathf.CeilToInt(Num);
        IObj.RewardProb = (float)zom.RewardProb;
        IObj.DespairProb = (float)zom.DespairProb;
        IObj.AngryProb = (float)zom.AngryProb;
        DLeve.LeveZombieTotall += IObj.Number;
        // A rate of 0 adds nothing to the pool, so GetZombie never draws from an empty type.
        if (IObj.Number > 0) ZombieList.Add(IObj);
    }
}
