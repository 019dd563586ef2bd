namespace Renlavex.Entities
{
    /// <summary>
    /// Something that an entity can be sent to or look at: an entity, a place or a position.
    /// </summary>
    public interface IPosition
    {
    }
}
