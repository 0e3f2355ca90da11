/*
 * Hides this object one second after its movie ends, or at once when GotoStop skips to the end.
 */
using UnityEngine;

public class MovieEndReaperHandler : MovieEndHandler {

  // 最后一个视频播放完，死神隐藏掉
  protected override void MovieEnd() {
    base.MovieEnd();

    endTime = Time.time + 1f;
  }
  private float endTime = 0f;
  void Update() {
    if (endTime > 0) {
      if (Time.time > endTime) {
        this.gameObject.SetActive(false);
      }
    }
  }
  public override void GotoStop() {
    base.GotoStop();
    this.gameObject.SetActive(false);
  }
}
