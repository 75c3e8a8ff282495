/*
 * Tests of the chasing and dashing enemies on a two-point patrol route, built with Build.Enemy. A
 * walker tagged ari is put into the enemy's sight with Ahead and destroyed later, and the tests
 * follow state, spd and the returnLine marker clones that are laid and taken back. Count tallies
 * scene objects tagged Untagged that have a given name.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests
{
	static int Count(string name)
	{
		return GameObject.FindGameObjectsWithTag("Untagged").Count(o => o.name == name);
	}

	// A walker put in the enemy's sight, at an angle off its heading.
	static GameObject Ahead(Component enemy, GameObject haPos, GameObject lookat, float distance, float angle = 0)
	{
		// The heading runs from lookat to haPos. It is turned by angle about y and scaled by
		// distance from the enemy's position.
		Vector3 heading = (haPos.transform.position - lookat.transform.position).normalized;
		Vector3 p = enemy.transform.position + Quaternion.Euler(0, angle, 0) * heading * distance;
		return Build.Tagged("ari9", "ari", p.x, p.z);
	}

	[Fact]
	public void ChaserPatrolsSeesAlertsChasesAndWalksItsMarkersBack()
	{
		Host.Clear();
		Build.Routes(-4, 3, -4, -3);
		enemyCtrlChase chase = Build.Enemy<enemyCtrlChase>(-4, 0, 1);
		chase.routeMaxNo = 1;
		Play.RunUntil(() => chase.nextNo == 1, 7);
		Play.RunUntil(() => chase.nextNo == 0, 13);
		Assert.Equal(0.5f, chase.spd);
		Host.Run(2);

		GameObject target = Ahead(chase, chase.haPos, chase.lookat, 4);
		Host.Frame();
		// On a sighting the enemy waits, one bikkuri appears, and enemy_returnLine0 is laid where
		// it stands.
		Assert.Equal(chase.WAIT, chase.state);
		Assert.Equal(1, Count("bikkuri(Clone)"));
		Play.Near(chase.transform.position, Play.At("enemy_returnLine0"));
		Host.Run(0.25f);
		Assert.Equal(2, Count("bikkuri(Clone)"));
		Host.Run(0.25f);
		// After 0.5 s of WAIT it is in JIGOKU at speed 1, and the second marker ends up more than
		// 2 units from the first.
		Assert.Equal(chase.JIGOKU, chase.state);
		Assert.Equal(1, chase.spd);
		Host.Run(2.5f);
		Assert.NotNull(GameObject.Find("enemy_returnLine1"));
		Assert.True(Vector3.Distance(Play.At("enemy_returnLine0"), Play.At("enemy_returnLine1")) > 2);

		Object.Destroy(target);
		// With the target gone it stays in JIGOKU 2.9 s longer, then returns at 1.5 and is back in
		// GO at 0.5 with returnLine0 taken up.
		Host.Run(2.9f);
		Assert.Equal(chase.JIGOKU, chase.state);
		Play.RunUntil(() => chase.state == chase.RETURN, 1);
		Assert.Equal(1.5f, chase.spd);
		Play.RunUntil(() => chase.state == chase.GO, 10);
		Assert.Null(GameObject.Find("enemy_returnLine0"));
		Assert.Equal(0.5f, chase.spd);
	}

	[Fact]
	public void DasherDashesSlowsWalksBackAndDashesAgainOnANewSighting()
	{
		Host.Clear();
		Build.Routes(-4, 3, -4, -3);
		enemyCtrlDash dash = Build.Enemy<enemyCtrlDash>(-4, 0, 10);
		dash.routeMaxNo = 1;
		dash.rigidbody.drag = 0.5f;
		Play.RunUntil(() => dash.nextNo == 1, 7);
		Host.Run(2);

		GameObject target = Ahead(dash, dash.haPos, dash.lookat, 4);
		Host.Frame();
		Assert.Equal(dash.WAIT, dash.state);
		Host.Run(0.5f);
		// While dashing, the collider is solid and the speed exceeds 4. In RETURN it is a trigger
		// again with zero velocity.
		Assert.False(dash.collider.isTrigger);
		Assert.True(dash.rigidbody.velocity.magnitude > 4);
		Object.Destroy(target);
		Host.Run(0.2f);
		Assert.Equal(dash.JIGOKU, dash.state);
		Play.RunUntil(() => dash.state == dash.RETURN, 5);
		Assert.True(dash.collider.isTrigger);
		Assert.Equal(Vector3.zero, dash.rigidbody.velocity);
		Assert.True(dash.cntReturn >= 2);
		Play.RunUntil(() => dash.cntReturn == 1, 3);

		Vector3 seenFrom = dash.transform.position;
		// A sighting 30° off while cntReturn is 1 restarts WAIT and lays no returnLine2.
		// returnLine1 lies within 0.1 of where the walker was seen.
		Ahead(dash, dash.haPos, dash.lookat, 2, 30);
		Host.Frame();
		Assert.Equal(dash.WAIT, dash.state);
		Assert.Equal(1, dash.cntReturn);
		Play.Near(seenFrom, Play.At("enemy_returnLine1"), 0.1f);
		Assert.Null(GameObject.Find("enemy_returnLine2"));
		Object.Destroy(GameObject.Find("ari9"));
		Play.RunUntil(() => dash.state == dash.GO, 15);
		Assert.Null(GameObject.Find("enemy_returnLine0"));
	}
}
