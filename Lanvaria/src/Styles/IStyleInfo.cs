namespace Lanvaria.Styles
{
    /// <summary>
    /// A style whose values can be inherited.
    /// </summary>
    public interface IStyleInfo
    {
    }

    /// <summary>
    /// A style held as the value of a property of another style.
    /// </summary>
    public interface IStyleInfoSubObject : IStyleInfo
    {
    }
}
