/*
 * Controls the player once a movie ends. MovieEnd stops the player's movie and, after timeGap
 * seconds, makes the player drop. GotoStop skips straight to the final pose by placing the player
 * and the snowboard at fixed local transforms.
 */
using UnityEngine;

public class MovieEndPlayerHandler : MovieEndHandler {


  [HowinInspectorLabel("停止后角色位置")]
  public Vector3 playerStopPos = new Vector3(7.0f, 1.213622f, -6.949387f);
  [HowinInspectorLabel("停止后角色旋转")]
  public Vector3 playerStopRot = new Vector3(12.35030f, 0f);

  [HowinInspectorLabel("停止后滑板位置")]
  public Vector3 snowboardStopPos = new Vector3(0.3714524f, 0.8223118f, -0.8784395f);
  [HowinInspectorLabel("停止后滑板旋转")]
  public Vector3 snowboardStopRot = new Vector3(-79.02548f, 118.6458f, 132.4628f);
  [HowinInspectorLabel("停止后滑板缩放")]
  public Vector3 snowboardStopScale = new Vector3(1f, 1f, 1f);

  [HowinInspectorLabel("下落时间间隔")]
  public float timeGap = 0.8f;


  // 设定 timeGap 时间后，可以移动角色
  private float timeTotal;
  public void SetAgain() {
    timeTotal = Time.time + this.timeGap;
    this.enabled = true;
  }
  // 监控 timeGap 事件
  protected override void MovieEnd() {
    base.MovieEnd();

    MainMenuPlayer.instance.MovieStop();
    timeTotal = Time.time + this.timeGap;
  }
  // 监控 timeGap 事件
  void Update() {
    // timeTotal stays 0 until MovieEnd or SetAgain sets a deadline, so Update does nothing before
    // then. With timeGap 0.8 and a movie ending at time 10, the drop runs on the first frame after
    // 10.8.
    if (timeTotal > 0) {
      if (timeTotal < Time.time) {
        MainMenuPlayer.instance.PlayeDown();
        // Disabling the component stops Update, so the drop runs only once until SetAgain enables
        // it again.
        this.enabled = false;
      }
    }
  }
  public override void GotoStop() {
    base.GotoStop();

    MainMenuPlayerMove.instance.StopMove();

    var playerTrans = this.transform;
    playerTrans.localPosition = playerStopPos;
    playerTrans.localRotation = Quaternion.Euler(playerStopRot);

    MainMenuPlayer.instance.MovieStop();
    MainMenuPlayer.instance.PlayeDown();

    var snowboard = MainMenuPlayer.instance.snowboard;
    snowboard.localPosition = snowboardStopPos;
    snowboard.localRotation = Quaternion.Euler(snowboardStopRot);
    snowboard.localScale = snowboardStopScale;
    MainMenuPlayer.instance.GotoStop();

    this.enabled = false;
  }
}
