/*
 * Fills one stat card on the selection screen for a role, a snowboard or a weapon. Each refresh
 * sets the quality mark and the name and replays their entry tweens. It then shows or hides the
 * ownership corner badge and writes the two attribute labels. Two rows of icons are lit for each
 * attribute, one from the first-level row and one from the current-level row. Finally it switches
 * between the skill block and the no-skill block; the three methods otherwise follow the same
 * steps.
 */
using System.Collections.Generic;
using UnityEngine;

public class SelectShowItem : MonoBehaviour
{
    /// <summary>
    /// Public, so the Inspector may override this default prefix; the star count is appended at
    /// each refresh.
    /// </summary>
    public string skillLevelFirstName = "level_2_";
    public UISprite gradeMark;
    /// <summary>
    /// This field hides the inherited Component.name, so this.name in the refresh methods is the
    /// label, not the object's name.
    /// </summary>
    public UILabel name;
    /// <summary>
    /// label00 and label01 take the level's two attribute names; label02 is always the skill
    /// caption.
    /// </summary>
    public UILabel label00;
    public UILabel label01;
    public UILabel label02;
    /// <summary>
    /// Base stars, lit from the first level's attribute 1 count.
    /// </summary>
    public List<GameObject> starList;
    /// <summary>
    /// Green stars, lit from the current level's attribute 1 count.
    /// </summary>
    public List<GameObject> starGreenList;
    /// <summary>
    /// speedUpList and speedUpGreenList are the attribute 2 rows, filled by the same rule from the
    /// first level and the current level.
    /// </summary>
    public List<GameObject> speedUpList;
    public List<GameObject> speedUpGreenList;
    /// <summary>
    /// skill and skillNo are shown one at a time, depending on whether the level has a skill.
    /// </summary>
    public GameObject skill;
    public GameObject skillNo;
    public UISprite skillIcon;
    public UILabel skillName;
    public UISprite skillLevel;
    /// <summary>
    /// Badge whose sprite comes from the item's cornerSpriteName.
    /// </summary>
    public UISprite cornerSprite;

    /// <summary>
    /// Fills the card for a role. The base row shows first-level counts, the green row shows
    /// current-level counts, and each list hides the entries at and beyond its count.
    /// </summary>
    public void RoleRefresh(DataRoleVO roleVo, DataRoleLevelVO levelVo, DataRoleLevelVO levelFirst)
    {
        // qualityToString maps the quality to the mark's sprite name; the mark and the name label
        // then replay their tweens on every refresh.
        this.gradeMark.spriteName = SelectView.qualityToString(roleVo.quality);
        this.TweenReset(this.gradeMark.gameObject);
        this.name.text = roleVo.name;
        // The corner badge appears only for items the player does not own, and only when the
        // global flag allows it.
        if (DataItemCenter.GetItemCount(roleVo.id) <= 0 && UILocalData.isCornerSpriteShow)
        {
            this.cornerSprite.gameObject.SetActive(true);
            this.cornerSprite.spriteName = roleVo.cornerSpriteName;
        }
        else
            this.cornerSprite.gameObject.SetActive(false);
        this.TweenReset(this.name.gameObject);
        this.label00.text = levelVo.viewAtt1Name;
        this.label01.text = levelVo.viewAtt2Name;
        this.label02.text = "技能";
        // Example: 5 icons with a first-level count of 2 light indexes 0 and 1 and hide 2 to 4. A
        // count of 0 hides all five, and any count of 5 or more lights all five.
        for (int index = 0; index < this.starList.Count; ++index)
            this.starList[index].SetActive(levelFirst.viewAtt1CountShort > index);
        // The green row applies the same rule to the current level, so both rows are redrawn on
        // every refresh.
        for (int index = 0; index < this.starGreenList.Count; ++index)
            this.starGreenList[index].SetActive(levelVo.viewAtt1CountShort > index);
        for (int index = 0; index < this.speedUpList.Count; ++index)
            this.speedUpList[index].SetActive(levelFirst.viewAtt2CountShort > index);
        for (int index = 0; index < this.speedUpGreenList.Count; ++index)
            this.speedUpGreenList[index].SetActive(levelVo.viewAtt2CountShort > index);
        // Without a skill only the two containers switch; the icon, name and level sprite keep
        // whatever the last refresh set.
        if (levelVo.viewHasSkill)
        {
            this.skill.SetActive(true);
            this.skillNo.gameObject.SetActive(false);
            this.skillIcon.gameObject.SetActive(true);
            this.skillIcon.spriteName = levelVo.viewSkillIcon;
            this.skillName.text = levelVo.viewSkillName;
            // The skill level sprite name is the prefix plus the star count; for example, 3 stars
            // gives "level_2_3".
            this.skillLevel.spriteName = this.skillLevelFirstName + levelVo.starCount;
        }
        else
        {
            this.skill.SetActive(false);
            this.skillNo.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Same layout as RoleRefresh, but the skill name here is fixed text rather than the level's
    /// skill name.
    /// </summary>
    public void boardRefresh(DataSnowboardVO boardVo, DataSnowboardLevelVO levelVo, DataSnowboardLevelVO levelFirst)
    {
        // The quality, name, badge and counts come from the board data, just as the role version
        // reads them from the role data.
        this.gradeMark.spriteName = SelectView.qualityToString(boardVo.quality);
        this.TweenReset(this.gradeMark.gameObject);
        this.name.text = boardVo.name;
        if (DataItemCenter.GetItemCount(boardVo.id) <= 0 && UILocalData.isCornerSpriteShow)
        {
            this.cornerSprite.gameObject.SetActive(true);
            this.cornerSprite.spriteName = boardVo.cornerSpriteName;
        }
        else
            this.cornerSprite.gameObject.SetActive(false);
        this.TweenReset(this.name.gameObject);
        this.label00.text = levelVo.viewAtt1Name;
        this.label01.text = levelVo.viewAtt2Name;
        this.label02.text = "技能";
        for (int index = 0; index < this.starList.Count; ++index)
            this.starList[index].SetActive(levelFirst.viewAtt1CountShort > index);
        for (int index = 0; index < this.starGreenList.Count; ++index)
            this.starGreenList[index].SetActive(levelVo.viewAtt1CountShort > index);
        for (int index = 0; index < this.speedUpList.Count; ++index)
            this.speedUpList[index].SetActive(levelFirst.viewAtt2CountShort > index);
        for (int index = 0; index < this.speedUpGreenList.Count; ++index)
            this.speedUpGreenList[index].SetActive(levelVo.viewAtt2CountShort > index);
        if (levelVo.viewHasSkill)
        {
            this.skill.SetActive(true);
            this.skillNo.gameObject.SetActive(false);
            this.skillIcon.gameObject.SetActive(true);
            this.skillIcon.spriteName = levelVo.viewSkillIcon;
            this.skillName.text = "威力增强";
            this.skillLevel.spriteName = this.skillLevelFirstName + levelVo.starCount;
        }
        else
        {
            this.skill.SetActive(false);
            this.skillNo.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Same layout as RoleRefresh, but the skill icon stays hidden even though its sprite is
    /// assigned.
    /// </summary>
    public void weaponRefresh(DataWeaponVO weaponVo, DataWeaponLevelVO levelVo, DataWeaponLevelVO levelFirst)
    {
        // Weapon data drives the same steps; only the skill block differs.
        this.gradeMark.spriteName = SelectView.qualityToString(weaponVo.quality);
        this.TweenReset(this.gradeMark.gameObject);
        this.name.text = weaponVo.name;
        if (DataItemCenter.GetItemCount(weaponVo.id) <= 0 && UILocalData.isCornerSpriteShow)
        {
            this.cornerSprite.gameObject.SetActive(true);
            this.cornerSprite.spriteName = weaponVo.cornerSpriteName;
        }
        else
            this.cornerSprite.gameObject.SetActive(false);
        this.TweenReset(this.name.gameObject);
        this.label00.text = levelVo.viewAtt1Name;
        this.label01.text = levelVo.viewAtt2Name;
        this.label02.text = "技能";
        for (int index = 0; index < this.starList.Count; ++index)
            this.starList[index].SetActive(levelFirst.viewAtt1CountShort > index);
        for (int index = 0; index < this.starGreenList.Count; ++index)
            this.starGreenList[index].SetActive(levelVo.viewAtt1CountShort > index);
        for (int index = 0; index < this.speedUpList.Count; ++index)
            this.speedUpList[index].SetActive(levelFirst.viewAtt2CountShort > index);
        for (int index = 0; index < this.speedUpGreenList.Count; ++index)
            this.speedUpGreenList[index].SetActive(levelVo.viewAtt2CountShort > index);
        if (levelVo.viewHasSkill)
        {
            this.skill.SetActive(true);
            this.skillNo.gameObject.SetActive(false);
            this.skillIcon.gameObject.SetActive(false);
            this.skillIcon.spriteName = levelVo.viewSkillIcon;
            this.skillName.text = levelVo.viewSkillName;
            this.skillLevel.spriteName = this.skillLevelFirstName + levelVo.starCount;
        }
        else
        {
            this.skill.SetActive(false);
            this.skillNo.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Restarts both entry tweens. Each target needs both a TweenPosition and a TweenAlpha
    /// component, or GetComponent returns null.
    /// </summary>
    private void TweenReset(GameObject _obj)
    {
        // Rewinding before PlayForward makes a refresh during a running animation restart from the
        // beginning instead of continuing.
        _obj.GetComponent<TweenPosition>().ResetToBeginning();
        _obj.GetComponent<TweenPosition>().PlayForward();
        _obj.GetComponent<TweenAlpha>().ResetToBeginning();
        _obj.GetComponent<TweenAlpha>().PlayForward();
    }
}
