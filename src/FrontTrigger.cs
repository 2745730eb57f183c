/*
 * Reacts to cubes ahead of the player, matched by tag. On entry it passes 2 and the cube's name to
 * ImportantCubeNameCacheUpdate. Outside sprint, it sets its box to 1×5×1 and, when
 * ImportantCubeNameCacheHandle returns 1, sets gravity to -60 and makes the player jump. During
 * sprint, it stretches the box to 240 high, lowers the hold count and hides the cube. On exit it
 * passes 2 and null.
 */
using UnityEngine;

public class FrontTrigger : MonoBehaviour {
    private static FrontTrigger CommunalFrontTrigger;
    public static FrontTrigger Call() {
        return CommunalFrontTrigger;
    }

    /// <summary>
    /// Only the first instance to wake becomes what Call returns. Later instances still handle
    /// their own triggers.
    /// </summary>
    private void Awake() {
        if (CommunalFrontTrigger == null) {
            CommunalFrontTrigger = this;
        }
    }

    private void OnTriggerEnter(Collider other) {
            // Tags not listed fall to default and are ignored.
            switch (other.tag) {
                case "BaseCube":
                case "AddedCube":
                case "RockfallCube1":
                case "RockfallCube2":
                case "TransCube03":
                case "TransCube05":
                case "TransCube10":
                case "ShakeCube03":
                case "ShakeCube05":
                case "ShakeCube10":
                case "GroundCube":
                    PlayerController.instace.ImportantCubeNameCacheUpdate(2, other.name);
                if (!GameAttribute.gameAttribute.sprintBool) {
                        GetComponent<BoxCollider>().size = new Vector3(1f, 5f, 1f);
                        if (PlayerController.instace.ImportantCubeNameCacheHandle() == 1) {

                            PlayerController.instace.SetGraviTest(-60f);
                            PlayerController.instace.Jump();
                            PlayerController.instace.GetComponent<AnimatorController>().PlayJump();

                        }
                    }
                    else {
                        GetComponent<BoxCollider>().size = new Vector3(1f, 240f, 1f);
                        PlayerController.instace.FrontTriggerIsTrigger = false;
                        PlayerController.instace.DecHoldNum();
                        other.gameObject.GetComponent<Cube>().HideObj();
                    }
                    break;
                default:
                    break;
            }
        }
     void OnTriggerExit(Collider other) {
        switch (other.tag) {
            case "BaseCube":
            case "AddedCube":
            case "RockfallCube1":
            case "RockfallCube2":
            case "TransCube03":
            case "TransCube05":
            case "TransCube10":
            case "ShakeCube03":
            case "ShakeCube05":
            case "ShakeCube10":
            case "GroundCube":
                PlayerController.instace.ImportantCubeNameCacheUpdate(2, null);
                break;
            default:
                break;
        }
    }

}
