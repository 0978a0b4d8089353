/*
 * When this trigger meets a layer-16 collider during a round, a splatter is drawn and the round
 * ends.
 */
using UnityEngine;

public class playerColliderWithBallsHandler : MonoBehaviour {

  public splatterCast splatterHandler;
  public GameControllerSmashingBalls gameController;

  public void OnTriggerEnter(Collider other){
    if(gameController.isGameOver){
      return;
    }

    if(other.gameObject.layer == 16){

      splatterHandler.createSplatter(transform.position);

      gameController.setGameOver();
    }
  }
}
