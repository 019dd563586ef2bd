using System.Linq;
using Renlavex.Entities;
using Renlavex.Extensions;
using UnityEngine;

namespace Renlavex.Actions {

    /// <summary>
    /// A step where a character takes a free position of a seat (or bed): it fails when the seat is taken.
    /// </summary>
    public class CheckSeat : Subaction {

        /// <summary>
        /// The name of the action.
        /// </summary>
        public override string Name => "CheckSeat";

        /// <summary>
        /// The amount of arguments to execute this action.
        /// </summary>
        public override int ArgumentCount => 2;

        /// <summary>
        /// Takes a position of the seat for the character.
        /// </summary>
        /// <param name="character">The character that is going to sit.</param>
        /// <param name="seat">The seat.</param>
        public CheckSeat(string character, string seat) : base(character, seat) {
        }

        /// <summary>
        /// Takes the first position that is free (or already the character's); the character no longer stands.
        /// </summary>
        protected override void OnStart() {
            Character character = Place.Find(Arguments[0]).Character();
            GameObject target = Place.Find(Arguments[1]);
            Seat seat = target ? target.GetComponent<Seat>() : null;
            if (!character || !seat) {
                Fail(string.Format("'{0}' is not a seat", Arguments[1]));
                return;
            }

            SeatPosition position = seat.Positions.FirstOrDefault(z => z.CanOccupy(character));
            if (!position) {
                Fail("The seat is already taken");
                return;
            }

            position.Occupy(character);
            character.Standing = false;
            Succeed();
        }
    }
}
