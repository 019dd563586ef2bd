/*
 * Contract for returning the occupied position tied to an entity T.
 */
namespace Renlavex.Entities
{
    public interface IPlaceable<T> where T : Entity
    {
        OccupiedPosition<T> GetOccupiedPosition();
    }

}
