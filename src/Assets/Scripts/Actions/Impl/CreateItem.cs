/*
 * Checks at construction that the name is free and that the item prefab exists, and keeps the
 * looked-up prefab. On start it instantiates that prefab, banishes the copy and gives it the
 * requested name. Both checks throw ActionArgumentException, so a constructed action always holds
 * a prefab that tested true.
 */
using Renlavex.Entities;
using Renlavex.Extensions;
using UnityEngine;
using Item = Renlavex.Entities.Item;

namespace Renlavex.Actions
{
    public class CreateItem : Action
    {
        string name;
        string prefab;
        GameObject prefabObj;

        public override string Name => "CreateItem";

        public override int ArgumentCount => 2;

        public CreateItem(params string[] args) : base(args)
        {
            name = args[0];
            prefab = args[1];
            if (Place.Find(args[0]))
            {
                throw new ActionArgumentException(this, "An entity with the same name already exists");
            }
            prefabObj = null;
            // The assignment inside the condition stores the prefab for OnStart and also tests it
            // with Unity's implicit bool conversion.
            if (!(prefabObj = PrefabManager.Get(prefab)))
            {
                throw new ActionArgumentException(this, "Specified item type does not exist", args[1]);
            }

        }

        protected override void OnStart()
        {
            Create(prefabObj);
            Succeed();
        }

        private void Create(GameObject prefabObj)
        {
            GameObject newGameObject = UnityEngine.Object.Instantiate(prefabObj);
            // Banish is applied to the fresh copy before it is named.
            newGameObject.Banish();
            newGameObject.name = name;
        }

    }
}
