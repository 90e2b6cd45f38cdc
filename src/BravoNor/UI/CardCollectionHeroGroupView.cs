/*
 * Lays out hero icons in rows of Columns icons, cloning a hidden row template and a hidden icon
 * template as needed. Height is the row count times RowHeight, so it changes only when a new row
 * opens.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BravoNor.UI {
  public class CardCollectionHeroGroupView : MonoBehaviour {
    public GameObject RowHolder;
    public GameObject RowTemplate;
    public CardCollectionHeroIconView HeroIconTemplate;
    public int Columns = 1;
    public float RowHeight;

    private readonly List<GameObject> AddedRows = new List<GameObject>();
    private readonly List<CardCollectionHeroIconView> AddedHeroIcons = new List<CardCollectionHeroIconView>();

    public void Awake() {
      // Templates are hidden so that only the clones made by AddRow and CreateNewHeroIcon show.
      RowTemplate.SetActive(false);
      HeroIconTemplate.gameObject.SetActive(false);
    }

    public CardCollectionHeroIconView AddNewHeroIconToOpenRow() {
      int numIcons = AddedHeroIcons.Count;
      // Example with Columns 3: the fourth icon sees 3 existing icons, needs 3/3+1 = 2 rows, and
      // opens the second row; Columns must not be zero.
      int neededRows = (numIcons / Columns) + 1;
      while (AddedRows.Count < neededRows) {
        AddRow();
      }

      GameObject row = AddedRows[AddedRows.Count - 1];
      CardCollectionHeroIconView icon = CreateNewHeroIcon();
      icon.transform.SetParent(row.transform, false);
      return icon;
    }

    public float GetHeight() {
      return AddedRows.Count * RowHeight;
    }

    private GameObject AddRow() {
      GameObject row = Instantiate(RowTemplate);
      row.transform.SetParent(RowHolder.transform, false);
      row.SetActive(true);
      AddedRows.Add(row);
      return row;
    }

    private CardCollectionHeroIconView CreateNewHeroIcon() {
      CardCollectionHeroIconView icon = Instantiate(HeroIconTemplate);
      icon.gameObject.SetActive(true);
      AddedHeroIcons.Add(icon);
      return icon;
    }
  }
}
