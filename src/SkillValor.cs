/// <summary>
/// Matches the damage and cost values 4 and 15 written directly in configSkills.
/// </summary>
public enum SkillValor
{
    normal = 4,
    high = 15
}
