/*
 * Declares a stage type that adds no members beyond its BaseStage base.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class VersusStage: BaseStage {
    
}
