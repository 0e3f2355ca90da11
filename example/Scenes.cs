/*
 * Builds in code the scenes and prefabs that the game's scripts expect to find. Register maps each
 * scene name to a builder and installs DressResource as the hook for loaded resources. Every
 * builder creates its roots inactive, adds components through Add (which also fills their
 * placeholder references) and switches the roots on last. ViewPrefabs creates one prefab per
 * screen and passes each to Dress, which creates the child parts, arrays, tweens, finish handlers
 * and constant values that the screen's script reads. BuildGame also builds the level's managers,
 * the rival data from Road and the item prefabs from RegisterItems.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// The scenes that Unity would load from the project, built the way the game's scripts expect
/// them: the first scene (loading bar, DataController), the loading scene and the menu.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The name under which BuildLoading(true) is registered, and the scene Program.Start loads.
    /// </summary>
    public const string First = "First";

    /// <summary>Views opened by a name that has no class of its own.</summary>
    static readonly string[][] namedViews =
    {
        new[] { "HelpView", "MenuChildView" },
        new[] { "ExchangeView", "MenuChildView" },
        new[] { "FirstGiftView", "MenuChildView" },
        new[] { "GameBuyWeapon", "GameBuyWeaponView" },
    };

    /// <summary>Components that the scene's objects hold beside the script's own references.</summary>
    static void Dress(GameObject prefab)
    {
        // Cases match prefab names, which are either class names or the first column of
        // namedViews. A name with no case, such as the cell prefabs dressed recursively below,
        // only gets DigitTemplates at the end.
        switch (prefab.name)
        {
            case "SelectView":
            {
                SelectView v = prefab.GetComponent<SelectView>();
                // Each Parts call creates new children numbered from 0, for example tabSelected0
                // to tabSelected2.
                v.selectTabSelectList = Parts<GameObject>(prefab, "tabSelected", 3);
                v.selectTabBtnList = Parts<GameObject>(prefab, "tabButton", 3);
                v.chooseButton = Parts<IndexData>(prefab, "tab", 3);
                v.m_choosePointBackgoundList = Parts<GameObject>(prefab, "point", 1).ToList();
                // The one-key button gets two suitIcon children, each with its own UISprite child
                // named "icon"; those sprites fill oneKeyActiveSprite.
                v.oneKeyActiveSprite = Parts<GameObject>(v.oneKeyActiveButton, "suitIcon", 2).Select(o => Add<UISprite>(o.transform, "icon")).ToArray();
                // Three zero vectors.
                v.allKeySpriteEndPosition = new Vector3[3];
                v.oneKeyActiveButton.AddComponent<TweenPosition>();
                SelectShowItem show = v.selectShowItem;
                // The selection card's grade mark and name each get a position tween and an alpha
                // tween.
                foreach (GameObject tweened in new[] { show.gradeMark.gameObject, show.name.gameObject })
                {
                    tweened.AddComponent<TweenPosition>();
                    tweened.AddComponent<TweenAlpha>();
                }
                show.starList = Parts<GameObject>(show.gameObject, "star", 5).ToList();
                show.starGreenList = Parts<GameObject>(show.gameObject, "starGreen", 5).ToList();
                show.speedUpList = Parts<GameObject>(show.gameObject, "speedUp", 5).ToList();
                show.speedUpGreenList = Parts<GameObject>(show.gameObject, "speedUpGreen", 5).ToList();
                // The field is assigned inside the call, so the new prefab is stored and then
                // dressed. Its name matches no case, so it only receives digit templates.
                Dress(v.selectItemHeroPrefab = EngineHost.CreatePrefab("SelectItemHero", typeof(SelectViewItemHero)));
                Dress(v.selectItemBoardPrefab = EngineHost.CreatePrefab("SelectItemBoard", typeof(SelectViewItemBoard)));
                Dress(v.selectItemWeaponPrefab = EngineHost.CreatePrefab("SelectItemWeapon", typeof(SelectViewItemWeapon)));
                // The hero and board cells share SelectViewItemEquip. Their red point and fragment
                // marker start hidden, and the weapon cell also hides its evolution particle.
                foreach (SelectViewItemEquip cell in new[] { v.selectItemHeroPrefab, v.selectItemBoardPrefab }.Select(p => p.GetComponent<SelectViewItemEquip>()))
                {
                    cell.redPoint.SetActive(false);
                    cell.fragmentObj.SetActive(false);
                }
                SelectViewItemWeapon weaponCell = v.selectItemWeaponPrefab.GetComponent<SelectViewItemWeapon>();
                weaponCell.redPoint.SetActive(false);
                weaponCell.fragmentObj.SetActive(false);
                weaponCell.greenEvoParticle.SetActive(false);
                foreach (IndexData tab in v.chooseButton) { tab.redPointObj.SetActive(false); tab.fragmentObj.SetActive(false); }
                // the selection screen's push script points its hand at the start button
                SelectPush push = new GameObject("SelectPush").AddComponent<SelectPush>();
                // The push script sits under the selection screen, so it is shown and hidden with
                // it.
                push.transform.SetParent(prefab.transform, false);
                push.startGameButton = v.startGameButton;
                // The next two lines use push.hand and push.handSprite, so this call has to come
                // before them.
                EngineHost.FillPlaceholders(push);
                push.handSprite.transform.SetParent(push.hand.transform, false);
                push.hand.SetActive(false);
                break;
            }
            case "LevelView":
            {
                LevelView v = prefab.GetComponent<LevelView>();
                // The level list is the scroll view's own transform, and the SpringPanel goes on
                // that same object.
                v.levelList = v.scrollView.transform;
                v.scrollView.gameObject.AddComponent<SpringPanel>();
                v.addPersent = 1f;
                v.showSpeakerLevel = new[] { 1, 3, 5 };
                v.speaker.SetActive(false);
                // The hand sprite is moved under a new hand0 child, and that holder starts hidden.
                v.handSprite.transform.SetParent(Parts<GameObject>(prefab, "hand", 1)[0].transform, false);
                v.handSprite.transform.parent.gameObject.SetActive(false);
                v.pointPrefab = EngineHost.CreatePrefab("LevelPoint", typeof(UISprite));
                GameObject item = EngineHost.CreatePrefab("LevelViewItem", typeof(LevelViewItem));
                LevelViewItem levelItem = item.GetComponent<LevelViewItem>();
                // Two sky children each become a model with an empty child-model array.
                levelItem.modelList = Parts<GameObject>(item, "sky", 2).Select(o => new LevelViewItemModel { modelList = o, childModelList = new GameObject[0] }).ToArray();
                levelItem.rotIconList = Parts<GameObject>(item, "rotIcon", 2);
                levelItem.starList = Parts<TweenScale>(item, "star", 3).Select(t => t.gameObject).ToArray();
                levelItem.starBackList = Parts<GameObject>(item, "starBack", 3);
                levelItem.starParticle = Parts<GameObject>(item, "starParticle", 3);
                // A star's pop ends by showing the next star and its particle (curStarNum2, then curStarNum3).
                foreach (GameObject star in levelItem.starList) star.GetComponent<TweenScale>().enabled = false;
                // Stars 0 and 1 each get two finish handlers, ShowParticleStar and
                // ShowStarParticle. Each handler's first parameter is bound by name to curStarNum2
                // for star 0 or curStarNum3 for star 1. Star 2 gets no handler, so the chain stops
                // after it.
                for (int i = 0; i < 2; i++)
                    foreach (string show in new[] { "ShowParticleStar", "ShowStarParticle" })
                    {
                        EventDelegate next = new EventDelegate(levelItem, show);
                        next.parameters[0] = new EventDelegate.Parameter(levelItem, i == 0 ? "curStarNum2" : "curStarNum3");
                        levelItem.starList[i].GetComponent<TweenScale>().AddOnFinished(next);
                    }
                // The star particles stay hidden until those handlers run.
                foreach (GameObject particle in levelItem.starParticle) particle.SetActive(false);
                // Dress on the item then gives this UINum a digit0 template.
                levelItem.levelObj.AddComponent<UINum>();
                Dress(v.itemPrefab = item);
                GameObject cup = EngineHost.CreatePrefab("LevelViewCupItem", typeof(LevelViewCupItem));
                // The CupModel goes on the cup item's ani object. Its nameBarModel gets a UISprite
                // only after the placeholders are filled, because the reference is used here.
                CupModel cupModel = cup.GetComponent<LevelViewCupItem>().ani.gameObject.AddComponent<CupModel>();
                EngineHost.FillPlaceholders(cupModel);
                cupModel.nameBarModel.AddComponent<UISprite>();
                v.cupItemPrefab = cup;
                break;
            }
            case "LevelInfoView":
            {
                LevelInfoView v = prefab.GetComponent<LevelInfoView>();
                // Three star values and three stars, one per star a level can earn.
                v.starValueLabels = Parts<UILabel>(prefab, "starValue", 3);
                v.stars = Parts<GameObject>(prefab, "star", 3);
                break;
            }
            case "CupView":
                // Three cup items with three gifts each. Every gift's self field points at its own
                // object, and the obtained sprite starts hidden.
                foreach (CupItem cupItem in prefab.GetComponent<CupView>().cupItems = Parts<CupItem>(prefab, "cupItem", 3))
                {
                    cupItem.items = Parts<CupItemVO>(cupItem.gameObject, "gift", 3);
                    foreach (CupItemVO gift in cupItem.items) gift.self = gift.gameObject;
                    cupItem.getItemSprite.gameObject.SetActive(false);
                }
                break;
            case "MenuView":
            {
                // The settings buttons slide down out of a clipped strip under the settings button and back up out of sight.
                MenuView menu = prefab.GetComponent<MenuView>();
                // The strip clips to a 200 by 400 region, and the settings panel sits under it.
                UIPanel strip = Add<UIPanel>(prefab.transform, "settingStrip");
                strip.clipping = true;
                strip.baseClipRegion = new Vector4(0, 0, 200, 400);
                // The nesting runs strip, settings panel, settings buttons, then the sound and
                // input toggles, so hiding the panel hides every settings button.
                Under(strip.gameObject, new Component[] { menu.showSettingPanel.transform });
                Under(menu.showSettingPanel, new Component[] { menu.aboutButton.transform, menu.helpButton.transform, menu.inputButton.transform, menu.soundButton.transform });
                Under(menu.soundButton, new Component[] { menu.soundOpen.transform, menu.soundClose.transform });
                Under(menu.inputButton, new Component[] { menu.inputGravity.transform, menu.inputScene.transform });
                TweenPosition slide = menu.showSettingPanel.AddComponent<TweenPosition>();
                // The tween's start and the panel's local position are set together to (0,400,0).
                // That is above the clip region's half-height of 200, so the panel starts out of
                // sight. The tween stays off until something enables it.
                slide.from = menu.showSettingPanel.transform.localPosition = new Vector3(0, 400, 0);
                slide.enabled = false;
                menu.showSettingPanel.SetActive(false);
                // The settings button's own tween turns it to -180 degrees about z.
                menu.settingButtonTw.to = new Vector3(0, 0, -180);
                break;
            }
            case "GameView":
                DressGameView(prefab.GetComponent<GameView>());
                break;
            case "VersusStartView":
                // Seven conditions.
                prefab.GetComponent<VersusStartView>().m_conditionsList = Parts<GameObject>(prefab, "condition", 7).ToList();
                foreach (GameObject condition in prefab.GetComponent<VersusStartView>().m_conditionsList)
                {
                    // Parts is called only to create the num0 child. The returned array is
                    // dropped, and DigitTemplates later gives that UINum its digit.
                    Parts<UINum>(condition, "num", 1);
                    condition.SetActive(false);
                }
                prefab.GetComponent<VersusStartView>().blackObj.AddComponent<TweenAlpha>();
                break;
            case "EndVictoryView":
            {
                EndVictoryView end = prefab.GetComponent<EndVictoryView>();
                // The stars are created with a scale tween and start hidden. The particles are
                // created with a ParticleSystem, and only their objects are kept.
                end.stars = Parts<TweenScale>(prefab, "star", 3).Select(t => t.gameObject).ToArray();
                foreach (GameObject star in end.stars) star.SetActive(false);
                end.starParticle = Parts<ParticleSystem>(prefab, "starParticle", 3).Select(p => p.gameObject).ToArray();
                // Six digits for the game time.
                end.gameTime = Parts<UINum>(prefab, "gameTime", 6);
                end.missionLab = Parts<GameObject>(prefab, "missionLab", 3);
                // The reward rows are copied from templates kept under a hidden holder.
                GameObject templates = Parts<GameObject>(prefab, "templates", 1)[0];
                // The reward and mission templates are reparented under the hidden templates0
                // holder, so copies can be made from them while the templates themselves never
                // show.
                foreach (GameObject template in new[] { end.rewardLable, end.vipRewardLable, end.missionTxtLab })
                    template.AddComponent<UILabel>().transform.SetParent(templates.transform, false);
                foreach (GameObject template in new[] { end.rewardSprite, end.vipRewardSprite })
                    template.AddComponent<UISprite>().transform.SetParent(templates.transform, false);
                EngineHost.FillPlaceholders(end.missionSpritelab.AddComponent<LevelInfoViewMissionLabItem>());
                end.missionSpritelab.transform.SetParent(templates.transform, false);
                templates.SetActive(false);
                // All of these start hidden.
                foreach (GameObject hidden in new[] { end.shiJianSai, end.jingSuSai, end.shouJiSai, end.nengLiangSai, end.jiShaSai, end.datas, end.chest, end.chestZHE_ZHAO, end.cardSystem, end.weaponModelObj, end.BoomParticle, end.starsBackGround })
                    hidden.SetActive(false);
                // The frame spins in as the screen shows, then the star background and the stars one by one:
                // each star's pop plays its particle (num1..num3) and shows the next.
                TweenRotation spin = end.backGroundKuang.AddComponent<TweenRotation>();
                // The frame rotates from 180 degrees about z. It is off until the show list plays
                // it for 0.5 s, and on finishing it calls StartToShowBackGround and then
                // StartToShowStars.
                spin.from = new Vector3(0, 0, 180);
                spin.enabled = false;
                spin.AddOnFinished(new EventDelegate(end, "StartToShowBackGround"));
                spin.AddOnFinished(new EventDelegate(end, "StartToShowStars"));
                end.showTweenList = new[] { new BaseTweenTweenVO { uiTween = spin, duration = 0.5f } };
                // Each star's pop lasts 0.3 s and starts off. When it finishes, it calls
                // ShowStarParticle with end.num1, num2 or num3 (i + 1, so star 0 uses num1), then
                // ShowAllStars.
                for (int i = 0; i < end.stars.Length; i++)
                {
                    TweenScale pop = end.stars[i].GetComponent<TweenScale>();
                    pop.duration = 0.3f;
                    pop.enabled = false;
                    EventDelegate particle = new EventDelegate(end, "ShowStarParticle");
                    particle.parameters[0] = new EventDelegate.Parameter(end, "num" + (i + 1));
                    pop.AddOnFinished(particle);
                    pop.AddOnFinished(new EventDelegate(end, "ShowAllStars"));
                }
                // The chest falls in, drops, opens, and the after-win pushes follow.
                foreach (UITweener chestTween in new UITweener[] { end.chestTWP, end.chestItem.downTween }) chestTween.enabled = false;
                // The fall finishes into ChestDown. The drop finishes into OpenChest and then
                // ShowPush, in that order.
                end.chestItem.openSpriteName = "chest_open";
                end.chestTWP.AddOnFinished(new EventDelegate(end, "ChestDown"));
                end.chestItem.downTween.AddOnFinished(new EventDelegate(end, "OpenChest"));
                end.chestItem.downTween.AddOnFinished(new EventDelegate(end, "ShowPush"));
                break;
            }
            case "CoinClickView":
            {
                CoinClickView coin = prefab.GetComponent<CoinClickView>();
                // The bar, box and coin animation timings are fixed constants.
                coin.barDelyTime = 1f;
                coin.barDurationTime = 3f;
                coin.boxRotateTime = 0.5f;
                coin.coinAniTime = 2f;
                // The one boxRota0 child spins to 360 degrees about z in a loop, and starts off.
                TweenRotation box = Parts<TweenRotation>(prefab, "boxRota", 1)[0];
                box.to = new Vector3(0, 0, 360);
                box.style = UITweener.Style.Loop;
                box.enabled = false;
                coin.boxRota = box;
                // The reward: coins that roll out, then pop up.
                UnityEngine.Object.DestroyImmediate(coin.coinReward);
                // The view's existing coinReward object is destroyed above and replaced by a fresh
                // prefab with five coin children. Each coin's position tween and scale tween start
                // off.
                CoinRewardItem reward = EngineHost.CreatePrefab("coinReward", typeof(CoinRewardItem)).GetComponent<CoinRewardItem>();
                reward.moveTime = 0.5f;
                reward.coins = Parts<TweenPosition>(reward, "coin", 5).Select(t => t.gameObject).ToList();
                foreach (GameObject rewardCoin in reward.coins)
                {
                    rewardCoin.GetComponent<TweenPosition>().enabled = false;
                    rewardCoin.AddComponent<TweenScale>().enabled = false;
                }
                coin.coinReward = reward.gameObject;
                break;
            }
            case "ShopView":
                // Three UINum children, each given a digit template at the end of Dress.
                prefab.GetComponent<ShopView>().m_numList = Parts<UINum>(prefab, "num", 3).ToList();
                break;
            case "VipView":
            {
                VipView vip = prefab.GetComponent<VipView>();
                // The three VIP levels carry two, two and three lines of text.
                vip.v1Text = new[] { "每日领取黄金VIP礼包", "开启幸运夺宝免费抽取功能" };
                vip.v2Text = new[] { "每日领取白金VIP礼包", "幸运夺宝免费时间缩短" };
                vip.v3Text = new[] { "每日领取钻石VIP礼包", "无限体力", "幸运夺宝免费时间缩短" };
                // The hand sprite gets its own hand holder.
                Holder(vip.handSprite, "hand");
                // The existing item prefab is destroyed and replaced, and the shown item and the
                // new prefab are then dressed the same way.
                UnityEngine.Object.DestroyImmediate(vip.viewItemPrefab.gameObject);
                vip.viewItemPrefab = EngineHost.CreatePrefab("VipViewItem", typeof(VipViewItem)).GetComponent<VipViewItem>();
                foreach (VipViewItem item in new[] { vip.viewItemObj, vip.viewItemPrefab })
                {
                    // Four rows per item, each holding a single vipLable0 label, plus three gain
                    // sprites and three gain labels.
                    item.vipLables = Parts<GameObject>(item, "row", 4).Select(row => Parts<UILabel>(row, "vipLable", 1)[0]).ToArray();
                    item.vipGainSprite = Parts<UISprite>(item, "vipGainSprite", 3);
                    item.vipGainLable = Parts<UILabel>(item, "vipGainLable", 3);
                    // 3 × 24 × 3600 = 259200.
                    item.virtualTimeCount = 3 * 24 * 3600;
                    // When the item's position tween finishes, it calls CanDestoryObj.
                    item.viewItemTwp.AddOnFinished(new EventDelegate(item, "CanDestoryObj"));
                }
                break;
            }
            case "LotteryView":
            {
                LotteryView lottery = prefab.GetComponent<LotteryView>();
                // 86400, 43200 and 21600, that is 24, 12 and 6 hours' worth of seconds.
                lottery.vipForGoldFreeTime = 24 * 3600;
                lottery.vipForWhileGoldFreeTime = 12 * 3600;
                lottery.vipForDiamondFreeTime = 6 * 3600;
                lottery.superFreeSpriteName = "duobao_mianfei";
                lottery.superNormalSpriteName = "duobao_ptdb";
                Holder(lottery.handSprite, "hand");
                break;
            }
            case "LotteryRewardView":
                // The replacement item prefab is never parented under the view here, so the
                // DigitTemplates call at the end of Dress would not reach it; it gets its own
                // call.
                UnityEngine.Object.DestroyImmediate(prefab.GetComponent<LotteryRewardView>().itemPrefab);
                prefab.GetComponent<LotteryRewardView>().itemPrefab = EngineHost.CreatePrefab("LotteryItem", typeof(LotteryItem));
                DigitTemplates(prefab.GetComponent<LotteryRewardView>().itemPrefab);
                break;
            case "GiftView":
            {
                GiftView gift = prefab.GetComponent<GiftView>();
                // Four gift anchors and four zero positions.
                gift.giftTrans = Parts<Transform>(prefab, "giftTrans", 4);
                gift.littlePos = new Vector3[4];
                // The giftSelf object is destroyed and replaced by the gift item's own object,
                // which starts hidden.
                UnityEngine.Object.DestroyImmediate(gift.giftItem.giftSelf);
                gift.giftItem.giftSelf = gift.giftItem.gameObject;
                gift.giftItem.gameObject.SetActive(false);
                gift.freeBuyButton.tweenTarget.AddComponent<UISprite>();
                gift.littleGiftBg.SetActive(false);
                gift.freePriceObjOnButton.gameObject.SetActive(false);
                break;
            }
            case "LittleGiftView":
            {
                LittleGiftView gift = prefab.GetComponent<LittleGiftView>();
                gift.itemPos = Parts<Transform>(prefab, "itemPos", 4);
                // As in GiftView, itemSelf becomes the gift item's own object, which starts
                // hidden.
                UnityEngine.Object.DestroyImmediate(gift.giftItem.itemSelf);
                gift.giftItem.itemSelf = gift.giftItem.gameObject;
                gift.giftItem.gameObject.SetActive(false);
                break;
            }
            case "GetSpecialFragmentView":
                prefab.GetComponent<GetSpecialFragmentView>().priceIdForBig = 31;
                prefab.GetComponent<GetSpecialFragmentView>().priceIdForLittle = 30;
                break;
            case "SynthesisMachineView":
            {
                SynthesisMachineView machine = prefab.GetComponent<SynthesisMachineView>();
                machine.rollTime = 2f;
                machine.rollSpeed = 360f;
                machine.halfOfCircleLine = 200f;
                // The two {0} and {1} placeholders are filled by string.Format.
                machine.luckyValueLableContent = "万能碎块{0} 幸运值{1}%";
                machine.luckyValueLableZeroContent = "幸运值0%";
                machine.recordPrefab.AddComponent<UILabel>();
                EngineHost.FillPlaceholders(machine.itemSynthesisItemPrefab.AddComponent<SynthesisMachineViewItem>());
                // The lucky label is moved under luckyParent. It is hidden below, together with
                // the other templates, both particles and the bar.
                machine.luckyLablePrefab.transform.SetParent(machine.luckyParent, false);
                Holder(machine.handSprite, "hand");
                foreach (GameObject hidden in new[] { machine.luckyLablePrefab.gameObject, machine.recordPrefab, machine.finishItemPrefab.gameObject, machine.itemSynthesisItemPrefab, machine.startRollParticle, machine.endParticle, machine.bar.gameObject })
                    hidden.SetActive(false);
                break;
            }
            case "FindFragmentView":
            {
                FindFragmentView find = prefab.GetComponent<FindFragmentView>();
                // One set of anchors for each count from 2 to 6, with children named pos2_0,
                // pos2_1 and so on.
                find.pos2 = Parts<Transform>(prefab, "pos2_", 2);
                find.pos3 = Parts<Transform>(prefab, "pos3_", 3);
                find.pos4 = Parts<Transform>(prefab, "pos4_", 4);
                find.pos5 = Parts<Transform>(prefab, "pos5_", 5);
                find.pos6 = Parts<Transform>(prefab, "pos6_", 6);
                find.specialFragmentAtlasName = "headIcon";
                UnityEngine.Object.DestroyImmediate(find.findButtonPrefab.gameObject);
                // The find button prefab is replaced by a fresh one that carries both
                // FindFragmentButton and UIButton.
                find.findButtonPrefab = EngineHost.CreatePrefab("findButton", typeof(FindFragmentButton), typeof(UIButton)).GetComponent<FindFragmentButton>();
                break;
            }
            case "PushPanel":
            {
                PushPanel push = prefab.GetComponent<PushPanel>();
                // Five segments per ability bar, and a one-element title array.
                push.ablityBar1Sprite = Parts<GameObject>(prefab, "ablityBar1_", 5);
                push.ablityBar2Sprite = Parts<GameObject>(prefab, "ablityBar2_", 5);
                push.titleLable = Parts<UILabel>(prefab, "titleLable", 1);
                break;
            }
            case "SetPlayerNameAndSpriteView":
            {
                SetPlayerNameAndSpriteView name = prefab.GetComponent<SetPlayerNameAndSpriteView>();
                // Reads DataCenter.dataNameList when the menu is built, so the name data must
                // already be loaded by then; a null list would make Select throw.
                name.playName = DataCenter.dataNameList.Select(n => n.firstName + n.secondName).ToArray();
                name.headSpriteName = Enumerable.Range(1, 4).Select(i => "pvphead" + i).ToArray();
                // Head sprite names run from pvphead1 to pvphead4, and the head and pvpSpriteName
                // both start at pvphead1.
                name.headSprite.spriteName = name.pvpSpriteName = name.headSpriteName[0];
                break;
            }
            case "SetPlayerHeadSpriteView":
                prefab.GetComponent<SetPlayerHeadSpriteView>().headSpriteList = Parts<PlayHeadSpriteItem>(prefab, "head", 4);
                break;
            case "PvPStartView":
            {
                PvPStartView start = prefab.GetComponent<PvPStartView>();
                start.nameLableList = Parts<UILabel>(prefab, "rankName", 5);
                start.diamondLableList = Parts<UINum>(prefab, "rankDiamond", 5);
                start.coinGameTicketPrice = 40;
                start.diamondGameTicketPrice = 41;
                break;
            }
            case "PvPChooseNpcView":
            {
                PvPChooseNpcView match = prefab.GetComponent<PvPChooseNpcView>();
                match.npc = Parts<PvPChooseNpcViewItem>(prefab, "npc", 3);
                // The three NPC slots get viewItemId 0, 1 and 2.
                for (int i = 0; i < match.npc.Length; i++) match.npc[i].viewItemId = i;
                // The player's slot gets the same parts as the NPC slots. Each label takes
                // notGameWord as it is set on the component at this point.
                foreach (PvPChooseNpcViewItem slot in match.npc.Concat(new[] { match.player }))
                {
                    slot.itemsSprite = Parts<UISprite>(slot, "item", 3);
                    slot.itemsLevelSprite = Parts<UISprite>(slot, "itemLevel", 3);
                    slot.levelSpriteName = Enumerable.Range(1, 5).Select(i => "pvp_level" + i).ToArray();
                    slot.notObjLable.text = match.notGameWord;
                    foreach (GameObject hidden in new[] { slot.getInfoObj, slot.findingInfoObj, slot.vipObj }) hidden.SetActive(false);
                }
                Holder(match.handSprite, "hand");
                match.changeHandTime = 0.5f;
                match.upHand = "hand_up";
                match.downHand = "hand_down";
                match.connectedSucceedObj.SetActive(false);
                match.gameCancelButton.SetActive(false);
                break;
            }
            case "PvPEndView":
            {
                PvPEndView end = prefab.GetComponent<PvPEndView>();
                // Four result rows, each with three item sprites and three level sprites.
                end.items = Parts<PvPEndViewItem>(prefab, "row", 4);
                foreach (PvPEndViewItem row in end.items)
                {
                    row.itemSpriteList = Parts<UISprite>(row, "item", 3);
                    row.itemLevelList = Parts<UISprite>(row, "itemLevel", 3);
                }
                end.itemLevelSpriteNameList = Enumerable.Range(1, 5).Select(i => "pvp_level" + i).ToArray();
                // Each reward array has four entries, one per result row. Row 0 reads getCoin 1000
                // and coinIntegral 30.
                end.getCoin = new[] { 1000, 600, 300, 100 };
                end.coinIntegral = new[] { 30, 20, 10, 5 };
                end.getDiamond = new[] { 50, 30, 10, 5 };
                end.diamondIntegral = new[] { 100, 60, 30, 10 };
                end.playerBgSpriteName = "pvp_player_bg";
                end.npcBgSpriteName = "pvp_npc_bg";
                end.pushTitle = "我要买";
                end.pushIconSpriteName = "woyaomai";
                break;
            }
            case "PvPShopView":
            {
                PvPShopView shop = prefab.GetComponent<PvPShopView>();
                // One shop item per entry of dataIntegralExchangeList, so that list must already
                // be loaded when the menu is built.
                shop.items = Parts<PvPShopViewItem>(prefab, "item", DataCenter.dataIntegralExchangeList.Count);
                shop.lotteryId = 1;
                shop.showItemPrefab.AddComponent<UISprite>();
                shop.showItemPrefab.SetActive(false);
                shop.showItemGap = 80;
                shop.speedForShowItem = 40;
                shop.transFinalForShowItem.localPosition = new Vector3(0, -160, 0);
                shop.VTxt = "恭喜玩家{0}抽中了{1}";
                shop.vLableObj.SetActive(false);
                break;
            }
            case "GetPhoneMoneyEndView":
            {
                GetPhoneMoneyEndView end = prefab.GetComponent<GetPhoneMoneyEndView>();
                end.phoneMoneyLableTxt = "本次获得话费{0}元";
                // The chest falls in, drops, opens and shows the credit won.
                end.chestTWP.AddOnFinished(new EventDelegate(end, "ChestDown"));
                end.chestItem.downTween.AddOnFinished(new EventDelegate(end, "OpenChest"));
                end.chestItem.downTween.AddOnFinished(new EventDelegate(end, "ShowPhoneMoneyObj"));
                foreach (GameObject hidden in new[] { end.chest, end.chestZHE_ZHAO, end.phoneMoneyObj }) hidden.SetActive(false);
                break;
            }
        }
        // Runs for every prefab, whether or not a case matched it.
        DigitTemplates(prefab);
    }

    /// <summary>The race screen: digit sprites, one slot per racer, the star marks, the tips' texts.</summary>
    static void DressGameView(GameView view)
    {
        // Four racers: the player and the three rivals Road creates, which is why the NPC head
        // icons and names number racers - 1.
        const int racers = 4;
        view.speedSprArr = Parts<UISprite>(view, "speedSprArr", 3);
        // The round, speed and time sprites start on their first frame: three speed digits, six
        // time digits and two colons.
        view.roundCurr.spriteName = "round_1";
        view.roundTotal.spriteName = "round_1";
        view.timeSprArr = Parts<UISprite>(view, "timeSprArr", 6);
        foreach (UISprite digit in view.speedSprArr) digit.spriteName = "speed_0";
        foreach (UISprite digit in view.timeSprArr) digit.spriteName = "time-white-num-0";
        view.ColonLable = Parts<UISprite>(view, "ColonLable", 2);
        view.m_rankHeroList = Parts<UISprite>(view, "m_rankHeroList", racers).ToList();
        view.m_rankBackground = Parts<UISprite>(view, "m_rankBackground", racers).ToList();
        foreach (UISprite rank in view.m_rankBackground)
        {
            // Parts names the child Name0; it is renamed to plain Name. Each rank background then
            // starts hidden.
            Parts<UISprite>(rank, "Name", 1)[0].name = "Name";
            rank.gameObject.SetActive(false);
        }
        view.pvpRankBackground = Parts<UISprite>(view, "pvpRankBackground", racers).ToList();
        view.m_stars = Parts<GameObject>(view, "m_stars", 3).ToList();
        view.m_starsNum = Parts<UINum>(view, "m_starsNum", 3).ToList();
        view.m_starsExplorsion = Parts<ParticleSystem>(view, "m_starsExplorsion", 3).Select(p => p.gameObject).ToList();
        view.m_starsExplorsion.ForEach(p => p.SetActive(false));
        view.roadMapAvatarList = Parts<UISprite>(view, "roadMapAvatarList", racers).Select(a => a.transform).ToArray();
        foreach (Transform avatar in view.roadMapAvatarList) avatar.gameObject.SetActive(false);
        view.pvpNpcHeadIcon = Parts<UISprite>(view, "pvpNpcHeadIcon", racers - 1);
        view.pvpNpcName = Parts<UILabel>(view, "pvpNpcName", racers - 1);
        // Five 1×1 textures.
        view.skill_heroTexture = Enumerable.Range(0, 5).Select(i => new Texture2D(1, 1)).ToList();
        view.collectItemPrefab.AddComponent<GameViewCollectItem>();
        EngineHost.FillPlaceholders(view.collectItemPrefab.GetComponent<GameViewCollectItem>());
        view.comboTween.textList = Parts<UILabel>(view.comboTween, "textList", 3);
        view.comboTween.styleTweenList = Parts<TweenScale>(view.comboTween, "styleTweenList", 3);
        view.scoreTween.textList = Parts<UILabel>(view.scoreTween, "textList", 2);
        view.scoreTween.styleTweenList = Parts<TweenScale>(view.scoreTween, "styleTweenList", 1);
        // The start indices split the 18 tags into groups of 4, 4, 1, 3, 3 and 3; the last group
        // covers tags 15 to 17.
        view.scoreStartInd = new[] { 0, 4, 8, 9, 12, 15 };
        view.scoreTag = new[] { "金币x10", "金币x20", "金币x30", "金币x50", "水果x10", "水果x20", "水果x30", "水果x50", "飞跃",
            "击倒x1", "击倒x3", "击倒x5", "企鹅x1", "企鹅x5", "企鹅x10", "雪车x1", "雪车x5", "雪车x10" };
        view.killIconNameList = Enumerable.Range(0, 5).Select(i => "hero" + i).ToArray(); // one per role, 100 to 104
        // The enum's values, cast to int, with duplicates removed and the first distinct value
        // dropped. If the values were 0, 1 and 2, this would give repeat1 and repeat2.
        view.repeatSprintList = Enum.GetValues(typeof(ItemRepeatType)).Cast<int>().Distinct().Skip(1).Select(v => "repeat" + v).ToArray();
        view.repeatEndPointList = new[] { Vector3.zero };
        view.repeatSizeList = new[] { Vector2.one };
        EngineHost.FillPlaceholders(view.repeatTipSrc.AddComponent<RepeatTipItem>());
        view.repeatTime = 0.5f;
        view.repeatCurve = AnimationCurve.Linear(0, 0, 1, 1);
        view.phoneCardSpriteName = new[] { "huafei1", "huafei2", "huafei4", "huafei5", "huafei10" };
        view.huaFeiTxt = "话费：{0}元";
        view.killTipTag = "击倒";
        view.killTitleSprite.gameObject.AddComponent<TweenAlpha>();
        view.killItemSprite.gameObject.SetActive(false);
        view.killIocn.fillAmount = 0f;
        // The hourglass pulses from the half-way second.
        view.m_timeglassUI.gameObject.AddComponent<TweenAlpha>().enabled = false;
        // Both hourglass tweens start off.
        view.m_timeglassUI.gameObject.AddComponent<TweenScale>().enabled = false;
        view.spriteFlyDelayTime = 1f;
        // The panels that ShowScoreThing switches on for the level's type, with what they hold.
        Under(view.m_time, view.timeSprArr.Concat(view.ColonLable));
        Under(view.m_timeglass, new Component[] { view.m_timeglassUI });
        Under(view.m_road, view.roadMapAvatarList);
        Under(view.rankObj, new Component[] { view.rankLab, view.rankLabPlayer });
        Under(view.m_rankName, view.m_rankBackground);
        Under(view.pvpRankName, view.pvpRankBackground.Concat<Component>(view.pvpNpcHeadIcon).Concat(view.pvpNpcName).Concat(new Component[] { view.pvpPlayerHeadIcon, view.pvpPlayerNameLable }));
        Under(view.m_starsProgress, view.m_stars.Select(g => g.transform).Concat<Component>(view.m_starsNum).Concat(view.m_starsExplorsion.Select(g => g.transform)).Concat(new Component[] { view.m_progressBar, view.m_light.transform }));
        Under(view.m_meterGroup, new Component[] { view.m_meterNum });
        Under(view.gainThing, new Component[] { view.collectItemPrefab.transform, view.m_collectItem });
        Under(view.energy, new Component[] { view.energySprite, view.m_slideSprite.transform });
        Under(view.HuaFeiObj, new Component[] { view.HuaFeiLable });
        Under(view.tryPanelObj, new Component[] { view.tryTimeLable, view.buyTryWeaponLable, view.buyTryLableWord, view.buyTryCollider });
        // Every race panel starts hidden.
        foreach (GameObject panel in new[] { view.m_time, view.m_timeglass, view.m_road, view.rank, view.m_rankName, view.pvpRankName, view.m_starsProgress,
            view.energy, view.gainThing, view.m_meterGroup, view.HuaFeiObj, view.lastRoundObj, view.tryPanelObj, view.tryAdvanceObj, view.vLableObj, view.pvpSpeedUpTimesLable.gameObject, view.weaponUpgradeButton })
            panel.SetActive(false);
        // This comes after the hide loop, so rankObj stays active itself while its new parent,
        // rank, starts hidden.
        Under(view.rank, new Component[] { view.rankObj.transform });
    }

    /// <summary>
    /// Passes false to SetParent, so each child keeps its local position under the new parent.
    /// </summary>
    static void Under(GameObject parent, System.Collections.Generic.IEnumerable<Component> children)
    {
        foreach (Component c in children) c.transform.SetParent(parent.transform, false);
    }

    /// <summary>Blank children of a prefab part: GameObjects, Transforms or a component each.</summary>
    static T[] Parts<T>(UnityEngine.Object owner, string name, int count) where T : UnityEngine.Object
    {
        // The owner must be a GameObject or a Component; any other Object makes the cast throw.
        Transform parent = owner is GameObject ? ((GameObject)owner).transform : ((Component)owner).transform;
        // A GameObject or Transform part needs no extra component, so the prefab is created plain.
        bool plain = typeof(T) == typeof(GameObject) || typeof(T) == typeof(Transform);
        T[] parts = new T[count];
        for (int i = 0; i < count; i++)
        {
            // Children are named name plus index: Parts<UILabel>(p, "starValue", 3) creates
            // starValue0 to starValue2, each with a UILabel. A count of 0 gives an empty array.
            // Every call creates new children, so calling it twice doubles them.
            GameObject go = plain ? EngineHost.CreatePrefab(name + i) : EngineHost.CreatePrefab(name + i, typeof(T));
            go.transform.SetParent(parent, false);
            parts[i] = typeof(T) == typeof(GameObject) ? go as T : typeof(T) == typeof(Transform) ? go.transform as T : go.GetComponent(typeof(T)) as T;
        }
        return parts;
    }

    /// <summary>Puts a part under an object of its own, for code that shows or hides the part's parent.</summary>
    static void Holder(Component part, string name)
    {
        // The holder takes the part's old parent, and the part goes under the holder. Hiding the
        // holder then hides the part without touching its siblings.
        GameObject holder = EngineHost.CreatePrefab(name);
        holder.transform.SetParent(part.transform.parent, false);
        part.transform.SetParent(holder.transform, false);
    }

    /// <summary>The sprite that a UINum copies for each digit.</summary>
    static void DigitTemplates(GameObject prefab)
    {
        // Inactive numbers are included. Only a UINum with no children gets a digit0 sprite, so a
        // number that already has digits is left alone.
        foreach (UINum num in prefab.GetComponentsInChildren<UINum>(true))
            if (num.transform.childCount == 0)
                Parts<UISprite>(num, "digit", 1)[0].spriteName = "num_0";
    }

    /// <summary>The 3D models that screens load from Resources/UI carry their animator.</summary>
    static void DressResource(string path, GameObject prefab)
    {
        // Only resources under UI/ get the animator components; any other path is unchanged.
        if (path.StartsWith("UI/"))
        {
            prefab.AddComponent<Animator>();
            prefab.AddComponent<UIModelAnimator>();
        }
    }

    /// <summary>
    /// Shown by the loading screen, which both loading scenes use.
    /// </summary>
    static readonly string[] loadingTips =
    {
        "小提示：收集金币可以升级角色、滑板和武器",
        "小提示：按住加速按钮可以冲刺",
        "小提示：每5分钟恢复1点体力",
    };

    public static void Register()
    {
        // The first scene and the loading scene share BuildLoading; only the first also builds
        // DataController.
        EngineHost.RegisterScene(First, () => BuildLoading(true));
        EngineHost.RegisterScene(Loader.LoadingScene, () => BuildLoading(false));
        EngineHost.RegisterScene(Loader.MenuScene, BuildMenu);
        EngineHost.RegisterScene(Loader.GameScene, BuildGame);
        EngineHost.DressResource = DressResource;
    }

    /// <summary>A scene is built inactive and switched on at the end, as Unity wakes a loaded scene.</summary>
    static GameObject Root(string name)
    {
        // The root is switched off before anything is added under it, so its components only start
        // when the builder switches it on.
        GameObject root = new GameObject(name);
        root.SetActive(false);
        return root;
    }

    /// <summary>
    /// Creates a named child under parent, adds the component, fills its placeholders, and returns
    /// the component.
    /// </summary>
    static T Add<T>(Transform parent, string name) where T : Component
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent, false);
        T c = go.AddComponent<T>();
        EngineHost.FillPlaceholders(c);
        return c;
    }

    static void BuildLoading(bool first)
    {
        GameObject root = Root("UI Root");
        MainLoadingView loading = Add<MainLoadingView>(root.transform, "MainLoadingView");
        loading.tipList = loadingTips;
        // The bar and its effect both head to 800, and the bar starts at width 0.
        loading.barTo = 800;
        loading.bar.width = 0;
        loading.effectTo = 800;
        Add<Loader>(root.transform, "Loader");
        if (first)
        {
            // DataController and LevelMgr get a root of their own, built only for the first scene.
            // That root is switched on before the UI root.
            GameObject dataObj = Root("DataController");
            dataObj.AddComponent<DataController>().mSensitiveWords = Resources.Load<TextAsset>("SensitiveWords");
            dataObj.AddComponent<LevelMgr>();
            dataObj.SetActive(true);
        }
        root.SetActive(true);
    }

    static void BuildMenu()
    {
        GameObject root = Root("UI Root");
        // The menu's UIManager is added disabled, and UIStartup is given a reference to it.
        UIManager mgr = root.AddComponent<UIManager>();
        mgr.enabled = false;
        mgr.initView = "MenuView";
        mgr.viewList = ViewPrefabs();
        GameObject alert = EngineHost.CreatePrefab("AlertTip", typeof(AlertTip));
        mgr.alertObj = alert;
        mgr.alertPanel = Add<UIPanel>(root.transform, "AlertPanel");
        UIStartup startup = root.AddComponent<UIStartup>();
        startup.mgr = mgr;
        Add<PortSound>(root.transform, "PortSound");
        Add<PortGame>(root.transform, "PortGame");
        Add<PortUI>(root.transform, "PortUI");
        Add<PhysicalSystem>(root.transform, "PhysicalSystem");
        Add<SecondSure>(root.transform, "SecondSure");
        Add<RegisterCostConfirmImpl>(root.transform, "RegisterCostConfirmImpl");
        // MainPlayerSelect sits under MainMenuPlayer.
        Add<MainPlayerSelect>(Add<MainMenuPlayer>(root.transform, "MainMenuPlayer").transform, "MainPlayerSelect");
        // The road that the PvP matchmaking sets its opponents on (PortGame.SetLevelRoad); the PvP race takes them.
        Road(Add<LevelRoad>(root.transform, "LevelRoad"));
        root.SetActive(true);
    }

    /// <summary>
    /// The race: the level's road and track, the managers, the player (built by CharHelper), the
    /// rivals (in a PvP race the opponents the matchmaking set on the menu's road), the cameras, the
    /// ports and the race screens with GameView first.
    /// </summary>
    static void BuildGame()
    {
        // In the race, screens and level share no root; each is built inactive and switched on
        // below.
        GameObject root = Root("UI Root");
        root.transform.position = new Vector3(0, 10000, 0); // the screens' buttons stay out of the world's way
        GameObject level = Root("Level");
        // Read before the race's own road is added. In a PvP race the race road then takes the
        // menu road's rivals and speed tables in place of Road's defaults.
        LevelRoad lobby = LevelRoad.instance;
        LevelRoad road = Add<LevelRoad>(level.transform, "LevelRoad");
        Road(road);
        if (LevelMgr.instance.GetLevelGameType() == LevelGameType.Pvp)
        {
            road.ghostBuildData = lobby.ghostBuildData;
            road.ghostSpeed = lobby.ghostSpeed;
        }
        // Managers, pools, cameras and ports go under the still-inactive level root.
        Add<TrackManager>(level.transform, "TrackManager");
        Add<PauseManager>(level.transform, "PauseManager");
        Add<VersusMgr>(level.transform, "VersusMgr");
        Add<LevelPropsDate>(level.transform, "LevelPropsDate");
        Add<PlebsManager>(level.transform, "PlebsManager").prefabList = new[] { new PlebsPrefabVO { name = "Plebs0", id = 0,
            prefab = CharBuilder.Prefab<PlebsAvatar>("Plebs0", typeof(PlebsStateMachine), typeof(NpcAvatarInput), typeof(PlebsAvatarAnimation)) } };
        Add<NpcManager>(level.transform, "NpcManager");
        Add<NpcPool>(level.transform, "NpcPool");
        Add<NpcOnCamera>(level.transform, "NpcOnCamera");
        Add<ParticleSystemManager>(level.transform, "ParticleSystemManager");
        Add<PlayerBombPool>(level.transform, "PlayerBombPool").prefabObj = EngineHost.CreatePrefab("PlayerItemBomb", typeof(PlayerItemBomb));
        Add<BorderEffect>(level.transform, "BorderEffect");
        Add<CameraFollowPlayer>(level.transform, "Main Camera");
        Add<CameraVersusStartMovie>(level.transform, "CameraVersusStartMovie");
        Add<CharHelper>(level.transform, "CharHelper");
        Add<GhostManager>(level.transform, "GhostManager");
        Add<PortGame>(level.transform, "PortGame");
        Add<PortSound>(level.transform, "PortSound");
        Add<GameLogic>(level.transform, "GameLogic");
        // Item prefabs are registered while the level root is still off, before its components
        // start.
        RegisterItems();

        // Unlike the menu's UIManager, this one is left enabled.
        UIManager mgr = root.AddComponent<UIManager>();
        mgr.initView = "GameView";
        mgr.viewList = ViewPrefabs();
        mgr.alertObj = EngineHost.CreatePrefab("AlertTip", typeof(AlertTip));
        mgr.alertPanel = Add<UIPanel>(root.transform, "AlertPanel");
        Add<PortUI>(root.transform, "PortUI");
        Add<SecondSure>(level.transform, "SecondSure");
        Add<RegisterCostConfirmImpl>(level.transform, "RegisterCostConfirmImpl");
        // The level is switched on first, then the screens.
        level.SetActive(true);
        root.SetActive(true);
        // The NPCs by the track, from 400 m on: penguins and eskimos with spears in turn, beside the middle.
        for (int i = 0; i < 8; i++)
        {
            // Odd i passes true. The x position is +4 when i % 4 is 0 or 1 and -4 otherwise, and z
            // runs 400, 600 and so on up to 1800; for example, i = 5 gives (4, 0, 1400).
            NpcAvatar npc = CharBuilder.Instance.BuildNpc(i % 2 == 1);
            npc.trans.position = new Vector3(i % 4 < 2 ? 4 : -4, 0, 400 + 200 * i);
        }
    }

    /// <summary>
    /// The level's road data. Three rivals (role, else the second role when it is the player's;
    /// board, weapon, start place beside and behind the player) race the player. The first speed
    /// table speeds a rival up when it is 20 m behind the player and eases it off 20 m ahead; the
    /// second is a spurt. The first rival keeps to its schedule (table 0 for 8 s, then table 1 for
    /// 4 s, then table 0), the second picks a table at random every 3 to 6 s, the third keeps table 0.
    /// Plebs ride at half the player's speed. The rank icon over a rival shows its rank.
    /// </summary>
    static void Road(LevelRoad road)
    {
        // One row per rival, with columns avatarId1, avatarId2, snowboardId and weaponId.
        int[,] rivals = { { 101, 104, 965, 1109 }, { 102, 104, 967, 1112 }, { 103, 104, 966, 1106 } };
        // Each row's speed string becomes that rival's speedItemStr.
        string[] schedules = { "0,8,1,4,0,-2", "0,1", "0" };
        road.ghostBuildData = new RoadGhostBuildVO[rivals.GetLength(0)];
        for (int i = 0; i < road.ghostBuildData.Length; i++)
        {
            RoadGhostBuildVO ghost = road.ghostBuildData[i] = new RoadGhostBuildVO { avatarId1 = rivals[i, 0], avatarId2 = rivals[i, 1], snowboardId = rivals[i, 2], weaponId = rivals[i, 3], speedItemStr = schedules[i] };
            // Rival 0 starts at (-3,0,-4), rival 1 at (3,0,-4) and rival 2 at (0,0,-8).
            ghost.attributes.initSite = new Vector3(i == 2 ? 0 : 6 * i - 3, 0, i == 2 ? -8 : -4);
        }
        // Table 0 has three steps, keyed by distance (-20, 20 and 1000) with multipliers 1.2, 1
        // and 0.9. Table 1 is a single step at 1.3.
        road.ghostSpeed = new[] { new RoadGhostSpeedItem(), new RoadGhostSpeedItem() };
        road.ghostSpeed[0].ghostSpeedItem = new[] { new RoadGhostSpeedVO { distance = -20, speedMul = 1.2f }, new RoadGhostSpeedVO { distance = 20, speedMul = 1f }, new RoadGhostSpeedVO { distance = 1000, speedMul = 0.9f } };
        road.ghostSpeed[1].ghostSpeedItem = new[] { new RoadGhostSpeedVO { speedMul = 1.3f } };
        // Writes into plebsBuildData[0] and its first engine, so a new LevelRoad must already hold
        // both.
        road.plebsBuildData[0].attributes.engineList[0].speedMax = 20;
        // Sprites rank1 to rank4: one for each rival and one for the player.
        road.rankGhostIcon.rankSpiteList = Enumerable.Range(1, rivals.GetLength(0) + 1).Select(i => new Sprite { name = "rank" + i }).ToArray();
    }

    /// <summary>
    /// The item prefabs a level places by id: one per item class under its own name, and the
    /// pickups and obstacles of the levels under theirs.
    /// </summary>
    static void RegisterItems()
    {
        // Every concrete BaseItem class in that assembly is registered under its class name.
        foreach (Type t in typeof(BaseItem).Assembly.GetTypes().Where(t => typeof(BaseItem).IsAssignableFrom(t) && !t.IsAbstract))
            ItemPrefab(t.Name, t, null);
        // The named ids reuse those classes as separate prefabs, and some get an init step below.
        ItemPrefab("coin", typeof(ItemSkully), null);
        ItemPrefab("banana", typeof(ItemPoints), i => ((ItemPoints)i).pointType = ItemRepeatType.banana);
        ItemPrefab("pineapple", typeof(ItemPoints), i => ((ItemPoints)i).pointType = ItemRepeatType.pineapple);
        ItemPrefab("strawberry", typeof(ItemPoints), i => ((ItemPoints)i).pointType = ItemRepeatType.strawberry);
        ItemPrefab("life", typeof(ItemLife), i => i.hurtLife = 1);
        ItemPrefab("phonecost", typeof(ItemPhoneCost), i => ((ItemRepeat)i).repeatType = ItemRepeatType.HUAFEI);
        ItemPrefab("crater", typeof(ItemCrater), i => i.hurtLife = -1);
        ItemPrefab("breakable", typeof(ItemBreakable), i => i.hurtLife = -1);
        ItemPrefab("movingtrap", typeof(ItemBreakableMove), i => i.hurtLife = -1);
        // The two pleb items are set up by PlebsPoint and TrapPlebs.
        ItemPrefab("plebs", typeof(ItemTrapPlebsPoint), PlebsPoint);
        ItemPrefab("trapPlebs", typeof(ItemTrapPlebsJump), TrapPlebs);
    }

    /// <summary>Where a pleb rides out: the player passing 20 m before the point shows it there.</summary>
    static void PlebsPoint(BaseItem item)
    {
        ((ItemTrapPlebsPoint)item).plebsIds = "0";
        // colliders[0] is the BoxCollider that ItemPrefab created, so the cast holds. The box is
        // 12 wide and centred 20 m back along z.
        BoxCollider box = (BoxCollider)item.colliders[0];
        box.center = new Vector3(0, 0, -20);
        box.size = new Vector3(12, 2, 2);
    }

    /// <summary>
    /// A pleb standing by the track (hurts the player who runs into it): the player passing its
    /// MoveBox, 15 m before it, sets it walking 8 m across at a tenth of the player's speed; its
    /// body is the hit box.
    /// </summary>
    static void TrapPlebs(BaseItem item)
    {
        // Called from ItemPrefab after its colliders have been set, so this can replace them.
        ItemTrapPlebsJump trap = (ItemTrapPlebsJump)item;
        trap.plebsIds = "0";
        trap.hurtLife = -1;
        // The curve rises linearly from 0 to 0.1.
        trap.moveSpeedCurve = AnimationCurve.Linear(0f, 0f, 1f, 0.1f);
        trap.endPoint.localPosition = new Vector3(8, 0, 0);
        // The prefab's own collider is switched off and dropped from the list. The model's new
        // trigger box, the hit box, comes first, and the MoveBox second.
        trap.colliders[0].enabled = false;
        BoxCollider moveBox = Add<BoxCollider>(trap.transform, "MoveBox");
        trap.colliders = new Collider[] { trap.model.gameObject.AddComponent<BoxCollider>(), moveBox };
        trap.colliders[0].isTrigger = true;
        moveBox.isTrigger = true;
        // The MoveBox is 12 wide and centred 15 m back along z.
        moveBox.center = new Vector3(0, 0, -15);
        moveBox.size = new Vector3(12, 2, 2);
    }

    /// <summary>An item's prefab: the item with its collider, solid for what the player runs into.</summary>
    static void ItemPrefab(string id, Type type, Action<BaseItem> init)
    {
        // Each prefab carries the item class and a BoxCollider.
        GameObject prefab = EngineHost.CreatePrefab(id, type, typeof(BoxCollider));
        BaseItem item = (BaseItem)prefab.GetComponent(type);
        // Pickups are collected within the player's magnet radius.
        if (item is ItemPickup) prefab.AddComponent<PlayerCollisionReceiver>().collisionLayer = PlayerCollisionLayer.Pickup;
        // Items registered here always have exactly one collider, unless an init step replaces it.
        item.colliders = new Collider[] { prefab.GetComponent<BoxCollider>() };
        // The match is on the exact type name, so only ItemObstacle itself is solid; every other
        // item, including any ItemObstacle subclass, is a trigger.
        item.colliders[0].isTrigger = !solidItems.Contains(type.Name);
        // The init step runs last, so it can override the collider setup and any default field
        // values.
        init?.Invoke(item);
        ItemFactory.Instance.RegisterPrefab(id, item);
    }

    static readonly string[] solidItems = { "ItemObstacle" };

    /// <summary>One prefab per screen: every view class, and the views opened by name only.</summary>
    static GameObject[] ViewPrefabs()
    {
        // Every view is searched for in the assembly that holds BaseUIView.
        Type[] types = typeof(BaseUIView).Assembly.GetTypes();
        // Every concrete BaseUIView class gets a prefab with a UIPanel, except BaseTweenView,
        // MenuChildView and GameBuyWeaponView, which are built only through namedViews. State
        // reads each view's UIPanel depth.
        var prefabs = types.Where(t => typeof(BaseUIView).IsAssignableFrom(t) && !t.IsAbstract && t != typeof(BaseTweenView) && t != typeof(MenuChildView) && t.Name != "GameBuyWeaponView")
            .Select(t => EngineHost.CreatePrefab(t.Name, t, typeof(UIPanel))).ToList();
        // First throws if no class has the named type.
        foreach (string[] view in namedViews)
            prefabs.Add(EngineHost.CreatePrefab(view[0], types.First(t => t.Name == view[1]), typeof(UIPanel)));
        // Every prefab is dressed once, after all of them have been created.
        prefabs.ForEach(Dress);
        return prefabs.ToArray();
    }
}
