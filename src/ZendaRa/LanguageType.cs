/*
 * Ten language codes, EN at 0 through TK at 9; EN is the default.
 */
namespace ZendaRa
{
	public enum LanguageType
	{
		EN,
		CN,
		FR,
		GE,
		IT,
		RU,
		SP,
		PT,
		TA,
		TK,
		English = EN
	}
}
