/*
 * Editor context-menu action that copies the first seven super lottery configs from the
 * LotteryView singleton and writes them to a config file.
 */
using UnityEngine;

public class LotteryConfigCreater : MonoBehaviour {

    [ContextMenu( "生成默认夺宝配置文件" )]
    public void CreateLotteryConfig() {
        SuperLotteryConfig[] configs = new SuperLotteryConfig[7];
        for (int i = 0; i < configs.Length; i++) {
            configs[i] = LotteryView.instance.superLotteryConfig[i];
        }
        FileUtil.writeConfigToFile<SuperLotteryConfig[]>( "LotteryConcig",configs, false );
    }




}
