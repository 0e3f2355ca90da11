using UnityEngine;

public class LotteryConfigCreater : MonoBehaviour {

    /// <summary>
    /// Editor-only command that copies the first seven configs from LotteryView.instance and writes
    /// them to a file; fewer than seven throws.
    /// </summary>
    [ContextMenu( "生成默认夺宝配置文件" )]
    public void CreateLotteryConfig() {
        SuperLotteryConfig[] superLec = new SuperLotteryConfig[7];
        for (int i = 0; i < superLec.Length; i++) {
            superLec[i] = LotteryView.instance.superLotteryConfig[i];
        }
        FileUtil.writeConfigToFile<SuperLotteryConfig[]>( "LotteryConcig",superLec, false );
    }




}
