/*
 * Instantiates a place prefab under a new name and shifts it along the x axis so that successive
 * places are spaced apart. It then prefixes the names of nested entities, positions and seats with
 * the place name. The constructor checks that the name is free and that the prefab exists. OnStart
 * calls Create, which walks the whole child hierarchy recursively through GenerateNames.
 */
using Renlavex.Entities;
using Renlavex.Extensions;
using UnityEngine;

namespace Renlavex.Actions
{
    public class CreatePlace : Action
    {
        string name;
        string prefab;
        GameObject prefabObj;

        /// <summary>
        /// Spacing along x between created places, in world units.
        /// </summary>
        const int UNITS = 300;

        public override string Name => "CreatePlace";

        public override int ArgumentCount => 2;

        public CreatePlace(params string[] args) : base(args)
        {
            name = args[0];
            prefab = args[1];
            if (Place.Find(args[0]))
            {
                throw new ActionArgumentException(this, "An entity with the same name already exists");
            }
            prefabObj = null;
            if (!(prefabObj = PrefabManager.Get(prefab)))
            {
                throw new ActionArgumentException(this, "Specified place type does not exist", args[1]);
            }
        }

        protected override void OnStart()
        {
            Create(prefabObj);
            Succeed();
        }

        private void Create(GameObject prefab)
        {
            GameObject newGameObject = UnityEngine.Object.Instantiate(prefab);
            newGameObject.name = name;
            // ActionManager.locations is pre-incremented, so the first place created moves 300
            // units, the second 600, and so on. The counter is shared by every CreatePlace.
            newGameObject.transform.Translate(UNITS * ++ActionManager.locations, 0, 0);
            GenerateNames(newGameObject, newGameObject.name);
        }

        /// <summary>
        /// Depth-first walk. Each child is tested as Entity, then Position, then SeatPosition, and
        /// only the first match is renamed. The recursion into the child's own children happens
        /// whether or not there was a match.
        /// </summary>
        private void GenerateNames(GameObject newGameObject, string place)
        {
            for (int i = 0; i < newGameObject.transform.childCount; i++)
            {
                Transform childTransform = newGameObject.transform.GetChild(i);
                if (childTransform.Entity())
                {
                    UpdateName(childTransform.Entity(), place);
                }
                else if (childTransform.Position())
                {
                    childTransform.Position().UpdateName(place);
                }
                else if (childTransform.GetComponent<SeatPosition>())
                {
                    childTransform.GetComponent<SeatPosition>().UpdateName();
                }
                GenerateNames(childTransform.gameObject, place);
            }
        }

        internal void UpdateName(Entity entity, string place)
        {
            // For place Kitchen and entity Table the result is Kitchen.Table.
            entity.name = string.Format("{0}.{1}", place, entity.name);
        }
    }
}
