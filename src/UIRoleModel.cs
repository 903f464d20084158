/*
 * Builds display models for playable roles from the system config. getRoleModel matches a fighter
 * entry by id and level, copies its stats and three skills, and attaches role texts found by
 * getRoleInfo. The two change methods turn a list of fighter constants into models flagged locked
 * or unlocked according to the player's owned fighters, and copy over the unlock prices. The
 * logging helpers dump a model's fields.
 */
using System;
using System.Collections.Generic;

public class UIRoleModel
{
    public RoleInfoModel roleInfo;

    public int hp;

    public int atk;

    public int def;

	public int id;

	public List<UISkillItem> skill;

    public bool isLock;

    public int unlockGold;

	public int unlockDiamond;


    /// <summary>
    /// Scans Global.SYS_CONFIG.fighterInfos for the first entry whose id and level both match; with
    /// no match it returns null, so a level missing from the config for that id yields null.
    /// </summary>
    public static UIRoleModel getRoleModel(int id, int level)
    {
		UIRoleModel model = new UIRoleModel();
        model.skill = new List<UISkillItem>();
        Log.e("ficount:" + Global.SYS_CONFIG.fighterInfos.Count);

        foreach (FighterInfo fi in Global.SYS_CONFIG.fighterInfos)
        {
            if (fi.fighterId == id && fi.fighterLevel == level)
            {
                model.roleInfo = getRoleInfo(id);
                model.id = fi.fighterId;
                model.atk = fi.attack;
                model.def = fi.fighterDEF;
                model.hp = fi.hp;
                // Skills are added in a fixed order: normal, critical, then suck, so index 0 holds
                // the normal skill.
                model.skill.Add(UISkillItem.getItemByID(fi.normalSkill, true));
                model.skill.Add(UISkillItem.getItemByID(fi.criticalSkill, true));
                model.skill.Add(UISkillItem.getItemByID(fi.suckSkill, true));
                return model;
            }
        }
        return null;
    }

    /// <summary>
    /// Builds a locked placeholder for role 8 with question-mark skills and zero stats, without
    /// reading the fighter config.
    /// </summary>
    public static UIRoleModel getRoleModel_Eight()
    {
		UIRoleModel model = new UIRoleModel();
        model.id = 8;
        model.isLock = true;
        model.roleInfo = getRoleInfo(8);
        model.skill = new List<UISkillItem>();

        UISkillItem skill = new UISkillItem();
        skill.Name = "???";
        skill.IconName = "question";
        skill.Desc = "???";
        model.skill.Add(skill);
        skill.Name = "???";
        skill.IconName = "question";
        skill.Desc = "???";
        model.skill.Add(skill);
        skill.Name = "???";
        skill.IconName = "question";
        skill.Desc = "???";
        model.skill.Add(skill);



        return model;
    }

    /// <summary>
    /// Keeps the order of fcs: each constant yields one model at the player's current level,
    /// unlocked when isUnlockRole finds its id among Global.playerExtra.fighters. With fcs [1,2,3]
    /// and owned [2], the result is 1 locked, 2 unlocked, 3 locked.
    /// </summary>
    public static List<UIRoleModel> changeRolesBySystemIndex(List<FighterConst> fcs)
    {
        List<UIRoleModel> list = new List<UIRoleModel>();
        int level = Global.USER_DATA.level;
        List<PlayerFighter> fighterOK = Global.playerExtra.fighters;
        if(fighterOK==null){
            Log.w("fighterOK = null");
        }
        if(fighterOK.Count==0){
            Log.w("fighterOK = "+fighterOK.Count);
        }
        Log.w("fcs.Count = "+fcs.Count);
        foreach (FighterConst fc in fcs)
        {
            if (isUnlockRole(fc.fighterId, fighterOK))
            {
                UIRoleModel roleModel = UIRoleModel.getRoleModel(fc.fighterId, level);
                Log.e("lv=" + level + "fc.id=" + fc.fighterId);
                roleModel.unlockGold = fc.gold;
                roleModel.unlockDiamond = fc.diamond;
                roleModel.isLock = false;
                list.Add(roleModel);
            }
            else
            {
                UIRoleModel roleModel = UIRoleModel.getRoleModel(fc.fighterId, level);
                roleModel.isLock = true;
                roleModel.unlockGold = fc.gold;
                roleModel.unlockDiamond = fc.diamond;
                list.Add(roleModel);
            }
        }

        return list;
    }

    /// <summary>
    /// A linear search that stops at the first owned fighter with the same id; an empty list gives
    /// false.
    /// </summary>
    private static bool isUnlockRole(int id, List<PlayerFighter> fighterOK)
    {
        bool isUnlock = false;
        foreach (PlayerFighter fi in fighterOK)
        {
            if (fi.fighterId == id)
            {
                isUnlock = true;
                break;
            }
        }
        return isUnlock;
    }

    /// <summary>
    /// Puts unlocked roles first and locked ones after, each group in fcs order. With fcs [1,2,3]
    /// and owned [2], the result is 2 unlocked, then 1 and 3 locked.
    /// </summary>
    public static List<UIRoleModel> changeRoles(List<FighterConst> fcs)
    {
        List<UIRoleModel> list = new List<UIRoleModel>();
        int level = Global.USER_DATA.level;
        List<PlayerFighter> fighterOK = Global.playerExtra.fighters;

        foreach (FighterConst fc in fcs)
        {
            // One model is added per matching owned entry, so this first pass builds the unlocked
            // group.
            foreach (PlayerFighter fi in fighterOK)
            {
                if (fi.fighterId == fc.fighterId)
                {
                    UIRoleModel roleModel = UIRoleModel.getRoleModel(fc.fighterId, level);
                    roleModel.unlockGold = fc.gold;
                    roleModel.unlockDiamond = fc.diamond;
                    roleModel.isLock = false;
                    list.Add(roleModel);
                }
            }
        }


        // The second pass checks each constant against the models already built and adds a locked
        // model only when its id is absent.
        foreach (FighterConst fc in fcs)
        {
            bool isAdded = false;
            foreach (UIRoleModel model in list)
            {
                if (model.id == fc.fighterId)
                {
                    isAdded = true;
                }
            }
            if (!isAdded)
            {
                UIRoleModel roleModel = UIRoleModel.getRoleModel(fc.fighterId, level);
                roleModel.isLock = true;
                roleModel.unlockGold = fc.gold;
                roleModel.unlockDiamond = fc.diamond;
                list.Add(roleModel);

            }
        }

        return list;
    }

    /// <summary>
    /// Prints the basic stats and only the first skill, so the model needs roleInfo and at least
    /// one skill.
    /// </summary>
    public static void log(UIRoleModel model)
    {


        UnityEngine.Debug.Log("------log-----start---");
        UnityEngine.Debug.Log("--------name------" + model.roleInfo.name);
        UnityEngine.Debug.Log("--------id------" + model.id);
        UnityEngine.Debug.Log("-------atk-------" + model.atk);
        UnityEngine.Debug.Log("-------def-------" + model.def);
        UnityEngine.Debug.Log("-------hp-------" + model.hp);
        UnityEngine.Debug.Log("-------skill.Name-------" + model.skill[0].Name);
        UnityEngine.Debug.Log("-------model.skill.Desc-------" + model.skill[0].Desc);
        UnityEngine.Debug.Log("-------model.skill.IconName-------" + model.skill[0].IconName);

    }

    public static void logList(List<UIRoleModel> list)
    {
        UnityEngine.Debug.Log("-------list--------" + list.Count);
        foreach (UIRoleModel model in list)
        {
            log(model);
        }
    }
	
    /// <summary>
    /// Returns the first config entry with the id; with none it returns a new empty RoleInfoModel
    /// rather than null, so callers can still read its fields.
    /// </summary>
    public static RoleInfoModel getRoleInfo(int id)
    {
        RoleInfoModel roleInfo=new RoleInfoModel();
        List<RoleInfoModel> list = XmlSysConfig.RoleInfoModel;
        foreach (RoleInfoModel model in list)
        {
            if(model.id == id)
            {
                roleInfo = model;
                break;
            }
        }
        return roleInfo ;
    }
}
