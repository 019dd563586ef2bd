/*
 * Maps sound names to audio clips held in a serialized list. A Sounds value is matched to a clip
 * by comparing the clip's upper-cased name with the upper-cased enum member name, so clip assets
 * must be named after the members, in any letter case. The numeric values play no part in the
 * lookup.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
namespace Renlavex.Entities
{
    public class SFX : MonoBehaviour
    {
        public enum Sounds
        {
            
            ATTACK1 = 0,
            ATTACK2 = 1,
            BOOK = 2,
            BREW = 3,
            BUTTON = 4,
            CLOSECHEST = 5,
            CLOSEDOOR1 = 6,
            CLOSEDOOR2 = 7,
            CRY1 = 8,
            CRY2 = 9,
            DANGER1 = 10,
            DANGER2 =11,
            DANGER3 = 12,
            DEATH1 = 13,
            DEATH2 = 14,
            DRAW = 15,
            DRAWBRIDGE = 16,
            EAT=17,
            EVILLAUGH1 = 18,
            EVILLAUGH2 = 19,
            EXPLORER = 20,
            FIREBALL = 21,
            FIREPLACE=22,
            FOOTSTEP = 23,
            FOREST_DAY = 24,
            FOREST_NIGHT =25,
            HAPPY=26,
            HIT1 = 27,
            HIT2 =28,
            HORSE = 29,
            KINGDOM =30,
            LAUGH1=31,
            LAUGH2=32,
            LIVELYMUSIC=33,
            LOCK = 34,
            MENU = 35,
            OPENCHEST = 36,
            OPENDOOR1 = 37,
            OPENDOOR2 = 38,
            POCKET = 39,
            PORT = 40,
            POTION = 41,
            RIVER = 42,
            SCREAM=43,
            SECRETDOOR=44,
            SERENITY = 45,
            SHEATHE = 46,
            SPELL = 47,
            SPOOKY = 48,
            TAVERN = 49,
            TOWN_DAY = 50,
            TOWN_NIGHT = 51,
            UNLOCK = 52,
            UNPOCKET = 53,
            /// <summary>
            /// Takes 54 implicitly, one after UNPOCKET.
            /// </summary>
            WRITE,


        };
        [SerializeField] private List<AudioClip> list;
        public void OnValidate()
        {
        }
        internal AudioClip Get(Sounds sound)
        {
            // Returns the first clip whose name equals the member name ignoring case, e.g. a clip
            // named "OpenDoor1" matches OPENDOOR1; null when none matches.
            return list.FirstOrDefault(z => z.name.ToUpper().Equals(sound.ToString().ToUpper()));
        }

    }
}
