/*
 * Adds an AsString extension that returns a DamageType's enum name.
 */
namespace ZendaRa.StrategyGameKit
{
    public static class DamageTypeExtension
    {
        public static string AsString(this DamageType type)
        {
            return type.ToString();
        }
    }
}
