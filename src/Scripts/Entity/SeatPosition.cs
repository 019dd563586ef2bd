namespace Renlavex.Entities
{
    /// <summary>
    /// The spot of a seat where a character sits.
    /// </summary>
    public class SeatPosition : OccupiedPosition<Character>
    {
        public override void Occupy(Character character)
        {
            base.Occupy(character);
            character.occupiedPosition = this;
        }

        // names the position after its seat
        internal void UpdateName()
        {
            name = $"{GetComponentInParent<Seat>().name}.{name}";
        }
    }
}
