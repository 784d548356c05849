// The same offer as ConvertGrindCurrencyPopup for intel missing for a purchase.
public class ConvertIntelCurrencyPopup : ConvertGrindCurrencyPopup
{
}
