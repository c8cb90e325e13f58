/// <summary>
/// Names of the sounds that AudioManager plays.
/// </summary>
public class Constants
{
    public const string BUTTON_SOUND = "Button";
    public const string FRY_SOUND = "Fry";
}
