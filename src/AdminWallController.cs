/*
 * Clones three template walls under this transform to tile the edges of the play area. SpawnWalls
 * shifts the right template by the map width, then stacks copies of the left and right templates
 * downward. Finally it drops the bottom template below the level's stones and lines copies up to
 * its right.
 */
using UnityEngine;

public class AdminWallController : Singleton<AdminWallController> {

	public GameObject LeftWall;
	public GameObject RightWall;
	public GameObject downWall;
	public AdminWallController()
	{
		Instance = this;
	}

	public void SpawnWalls()
	{
		int heightCount = MapController.MAP_HEIGTH / 5;
		Vector3 vec = RightWall.transform.position;
		// The offset is added rather than assigned, so each call to SpawnWalls moves the right
		// template further along x.
		vec.x += MapController.MAP_WIDTH - 52;
		RightWall.transform.position = vec;
		for (int i = 0; i < heightCount + 1; i++) {
			SpawnWall(LeftWall, i);
			SpawnWall(RightWall, i);
		}

		int widthCount = MapController.MAP_WIDTH / 5;
		Vector3 vector = downWall.transform.position;

		// Puts the bottom piece's top edge at 0.8 above -DownStonesHeight; z becomes 0.
		downWall.transform.position = new Vector3(downWall.transform.position.x, -LevelController.currentLevelData.DownStonesHeight - downWall.GetComponent<Renderer>().bounds.size.y / 2 + 0.8f);
		
		for (int i = 0; i < widthCount + 1; i++) {
			SpawnDownWall(downWall, i);
		}
	}

	public void SpawnDownWall(GameObject original, int j)
	{
		GameObject newbonus = Instantiate(original);
		newbonus.transform.parent = this.transform;
		newbonus.transform.position = new Vector3(original.transform.position.x + original.GetComponent<Renderer>().bounds.size.x * (j + 1), original.transform.position.y, 0);
	}

	private void SpawnWall(GameObject original, int i)
	{
		GameObject newbonus = Instantiate(original);
		newbonus.transform.parent = this.transform;
		newbonus.transform.position = new Vector3(original.transform.position.x, original.transform.position.y - original.GetComponent<Renderer>().bounds.size.y * (i + 1), 0);
	}

}
