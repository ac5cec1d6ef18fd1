/// <summary>
/// Enumerates the three categories a mail item can belong to.
/// </summary>
public enum MailType
{
	GoldOffer,
	Gift,
	BonusOffer
}
