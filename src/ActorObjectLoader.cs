/*
 * Builds actor GameObjects by loading a prefab from Resources and instantiating a copy of it. Both
 * the normal and in-water variants build the prefab path from the ActorType.
 */
using UnityEngine;

public class ActorObjectLoader : MonoBehaviour
{
        public static string PATH_ACTOR = "Prefabs/Character/";
        public static string PATH_INWATER_ACTOR = "Prefabs/Character/InWater/";

        public static string NAME_ACTOR = "{0}";
        public static string NAME_INWATER_ACTOR = "{0}_INWATER";


        // Create Actor GameObject
        public static GameObject ResLoadActor(int _actorID)
        {
                return ResLoadActor((GameData_Actor.ActorType)_actorID);
        }

        /// <summary>
        /// string.Format renders the enum by its name, so ActorType 13 loads
        /// "Prefabs/Character/PandaActor". An int with no matching enum member, such as 40, gives
        /// "40". The method returns null when no prefab exists at that path.
        /// </summary>
        public static GameObject ResLoadActor(GameData_Actor.ActorType _actorID)
        {
                GameObject _resLoad = (GameObject)Resources.Load(PATH_ACTOR + string.Format(NAME_ACTOR, _actorID),typeof(GameObject));
                if (_resLoad)
                {
                        GameObject _returnActor = Instantiate(_resLoad) as GameObject;

                        return _returnActor;
                }

                return null;
        }

        public static GameObject ResLoadActor_GameObject(int _actorID)
        {
                GameObject _returnActor = null;

                return _returnActor;
        }


        // Create InWater Actor GameObject
        public static GameObject ResLoadInWaterActor(int _actorID)
        {
                return ResLoadInWaterActor((GameData_Actor.ActorType)_actorID);
        }

        /// <summary>
        /// Works like ResLoadActor but with the in-water folder and the _INWATER suffix; for
        /// example, Mummy loads "Prefabs/Character/InWater/Mummy_INWATER".
        /// </summary>
        public static GameObject ResLoadInWaterActor(GameData_Actor.ActorType _actorID)
        {
                GameObject _resLoad = (GameObject)Resources.Load(PATH_INWATER_ACTOR + string.Format(NAME_INWATER_ACTOR, _actorID), typeof(GameObject));
                if (_resLoad)
                {
                        GameObject _returnActor = Instantiate(_resLoad) as GameObject;

                        return _returnActor;
                }

                return null;
        }
}
