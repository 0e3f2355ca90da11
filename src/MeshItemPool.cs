/*
 * Groups mesh pieces first by track number and then by material name, with one pooled MeshItem for
 * each pair, so the pieces of a track that share a material become one combined mesh. AddMeshItem
 * queues pieces, CombineMeshes builds each item, and Clear returns a track's items to the pool.
 * Awake must run first, because it sets the static self used by MeshItem.Clear and registers this
 * object as the pool's item creator.
 */
using UnityEngine;
using System.Collections.Generic;
// 合并 Mesh 物体
public class MeshItemPool : MonoBehaviour, IHowinPoolCreat<MeshItem> {
  public static MeshItemPool self;
  void Awake() {
    self = this;
    meshItemPool.SetPoolCreat(this);
  }

  private Dictionary<string, Dictionary<string, MeshItem>> meshData = new Dictionary<string, Dictionary<string, MeshItem>>();
  private Dictionary<string, MeshItem> currDict;
  private string currDictName = "";
  private string currItemName = "";
  private MeshItem currItem;

  private HowinPoolEasy<MeshItem> meshItemPool = new HowinPoolEasy<MeshItem>();

  public void HideItem(MeshItem item) {
    meshItemPool.HideItem(item);
  }
  // 每次重置，都要使用新建的Dict集合，因为否则，上一次数据为空，上一次物体销毁会影响到重用池中的Item
  public void Clear(int trackCount) {
    SetCurrDict(trackCount);

    foreach (var item in currDict) {
      item.Value.Clear();
    }

    meshData.Remove(trackCount.ToString());
  }

  public void AddMeshItem(BaseItem itemModel) {
    SetCurrDict(itemModel.trackCount);

    var meshItemList = itemModel.meshItemList;
    for (int i = 0; i < meshItemList.Length; i++) {
      SetCurrItem(meshItemList[i]);
      currItem.AddMesh(meshItemList[i].mesh, meshItemList[i].meshRenderer.localToWorldMatrix);
    }
  }

  public void CombineMeshes(int trackCount) {
    SetCurrDict(trackCount);

    foreach (var item in currDict) {
      item.Value.CombineMeshes();
    }
  }

  private void SetCurrDict(int trackCount) {
    string dictName = trackCount.ToString();
    if (currDictName != dictName) {
      // The dictionary is created on first use; track number 3 is keyed as "3".
      if (!meshData.TryGetValue(dictName, out currDict)) {
        currDict = new Dictionary<string, MeshItem>();
        meshData.Add(dictName, currDict);
      }
    }
  }
  private void SetCurrItem(MeshItemVO itemModel) {
    string materialName = itemModel.materialName;
    if (currItemName != materialName) {
      if (!currDict.TryGetValue(materialName, out currItem)) {
        // The first piece with a new material name takes an item from the pool and sets that
        // item's materials. Later pieces with the same name reuse it, so the name must identify
        // the material array.
        currItem = meshItemPool.ShowItem();
        currItem.AddMaterial(itemModel.materialList);
        currDict.Add(materialName, currItem);
      }
    }
  }



  /// <summary>
  /// The pool calls this when it needs a new item; the item is parented under this object and given
  /// its own mesh before it is returned.
  /// </summary>
  public MeshItem CreatItem() {
    var go = new GameObject();
    go.transform.parent = this.transform;
    var item = go.AddComponent<MeshItem>();
    item.Init();
    return item;
  }
}
