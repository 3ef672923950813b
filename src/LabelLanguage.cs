/// <summary>
/// Languages a label's text can be shown in, with english as 0.
/// </summary>
public enum LabelLanguage
{
    english,
    chinese,
    korea,
    japanese,
    russia,
    spain
}
