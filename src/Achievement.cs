/*
 * Holds one achievement's name, description, mask value and target count, and compares
 * achievements field by field. An instance can be filled from given values, copied from another
 * achievement, or resolved from a mask. Resolving from a mask scans
 * AchievementCollection.achievement for an entry whose mask has the same runtime type and value.
 * The setters return the instance, so calls can be chained.
 */
using System;

public class Achievement
{
    private string _name;
    private string _description;

    private dynamic _bitmask;

    public Achievement()
    {
        _name = _description = "";
        _target_point = 0;
    }
    public Achievement(string Name, string Description, object Bitmask, uint TargetPoint = 0)
    {
        _name = Name;
        _description = Description;
        _bitmask = Bitmask;
        _target_point = TargetPoint;
    }
    public Achievement(Achievement achv)
    {
        _name = achv._name;
        _description = achv._description;
        _bitmask = achv._bitmask;
        _target_point = achv._target_point;
    }

    /// <summary>
    /// Scans every table entry and copies the last one whose mask matches. The type check runs
    /// first and short-circuits, so masks of different enum types that share a number never match.
    /// With no match, the name and description stay empty, the mask stays null and the target stays
    /// 0.
    /// </summary>
    public Achievement(dynamic Bitmask)
    {
        Achievement output = new Achievement();

        foreach (var item in AchievementCollection.achievement)
        {
            if (Bitmask.GetType() == item.type() && Bitmask == item.mask())
            {
                output.SetAchievement(item);
            }
        }

        _name = output._name;
        _description = output._description;
        _bitmask = output._bitmask;
        _target_point = output._target_point;
    }

    public Achievement SetAchievement(string Name, string Description, object Bitmask, uint TargetPoint = 0)
    {
        _name = Name;
        _description = Description;
        _bitmask = Bitmask;
        _target_point = TargetPoint;

        return this;
    }
    public Achievement SetAchievement(Achievement achv)
    {
        _name = achv._name;
        _description = achv._description;
        _bitmask = achv._bitmask;
        _target_point = achv._target_point;

        return this;
    }

    public static bool operator ==(Achievement achv, Achievement comp)
    {
        if (((achv._name == comp._name && achv._description == comp._description) && (achv._bitmask == comp._bitmask)) && (achv._target_point == comp._target_point))
            return true;
        else
            return false;
    }
    public static bool operator !=(Achievement achv, Achievement comp)
    {
        return !(achv == comp);
    }
    /// <summary>
    /// Tests for an empty name, which is what the default constructor and an unmatched mask lookup
    /// leave behind.
    /// </summary>
    public static bool operator !(Achievement achv)
    {
        return achv._name.Length == 0;
    }

    uint _target_point = 0;
    public string title() { return this._name; }
    public string description() { return this._description; }
    public dynamic mask() { return this._bitmask; }
    public Type type() { return this._bitmask.GetType(); }
    public uint target_point() { return this._target_point; }
};
