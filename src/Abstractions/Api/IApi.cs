namespace AlneVio.Application.Abstractions.Api
{
    /// <summary>
    /// Base of the store API interfaces; it declares nothing of its own.
    /// </summary>
    public interface IApi
    {
    }
}
