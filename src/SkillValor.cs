/// <summary>
/// Damage and mana cost of a skill: normal for the basic skills, high for the combos.
/// </summary>
public enum SkillValor
{
    normal = 4,
    high = 15
}
