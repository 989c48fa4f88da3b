/*
 * At start, each object tagged LootPoints is replaced by a copy of LootMain named LootMark. The
 * copy takes the point's position, rotation and sphere collider radius. ChangeSprite picks one of
 * two sprites by loot name.
 */
using UnityEngine;

public class Loot_Manager : MonoBehaviour {


    public Sprite lootArrow_Sprt;
    public Sprite lootChicken_Sprt;

	// Use this for initialization
	void Start () {
        GameObject[] lootPoints = GameObject.FindGameObjectsWithTag("LootPoints");
        int lootCount = lootPoints.Length;

        GameObject lootMainObj = GameObject.Find("LootMain");

        for (int i=0; i<lootCount; i++){
            GameObject lootPrefab = Instantiate(lootMainObj);

            lootPrefab.transform.SetPositionAndRotation(lootPoints[i].transform.position, lootPoints[i].transform.rotation);
            lootPrefab.name = "LootMark";
            lootPrefab.GetComponent<SphereCollider>().radius = lootPoints[i].GetComponent<SphereCollider>().radius;

            // Each point is destroyed after its values are copied.
            Destroy(lootPoints[i]);
        }
	}
	
	public void ChangeSprite(GameObject _lootItem, string _lootName){
        SpriteRenderer sprRend = _lootItem.GetComponent<SpriteRenderer>();
        // Names other than the two listed leave the sprite as it is.
        if (_lootName == "Loot_Arrows"){
            sprRend.sprite = lootArrow_Sprt;
        } else if (_lootName == "Loot_Chicken"){
            sprRend.sprite = lootChicken_Sprt;
        }
    }
}
