/*
 * Builds explosion objects by hand inside loaded scenes and checks what they do frame by frame:
 * sound chosen by distance, camera shake, thrown parts, spawned ragdolls, and the reset that puts
 * a wrecked car back. Part, Ragdoll and Camera are small builders. Wreck assembles a full
 * CarExplosion after loading the GM scene, so GameManager's quality flag is set before the wreck
 * appears. Named clips and materials let assertions see which asset a component picked.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ExplosionTests : GameTest
{
    static AudioClip Clip(string name) { return new AudioClip { name = name }; }

    static GameObject Part(string name, Transform parent, Vector3 local)
    {
        GameObject part = new GameObject(name);
        part.transform.parent = parent;
        part.transform.localPosition = local;
        return part;
    }

    static GameObject Ragdoll(string name)
    {
        GameObject ragdoll = new GameObject(name);
        ragdoll.AddComponent<RagDollForce>().bodyMasses = new[] { Part("Body", ragdoll.transform, Vector3.zero).AddComponent<Rigidbody>() };
        // Registered with Host as a prefab, so spawned copies are named with "(Clone)" and can be
        // told apart from the template.
        Host.Prefab(ragdoll);
        return ragdoll;
    }

    static Transform Camera(Vector3 position)
    {
        // The MainCamera tag lets this object serve as Camera.main for the shake and distance
        // checks.
        GameObject cam = new GameObject("Cam") { tag = "MainCamera" };
        cam.AddComponent<Camera>();
        cam.AddComponent<PlayerCam>();
        cam.transform.position = position;
        return cam.transform;
    }

    static CarExplosion Wreck(bool lowQ)
    {
        // GameManager must exist and have lowQ set before the wreck's scene loads. The low-quality
        // test sees the tire materials already swapped as soon as this returns.
        Host.Load(() => Scenes.GM());
        GameManager.instance.lowQ = lowQ;
        CarExplosion wreck = null;
        Host.Load(() =>
        {
            GameObject car = new GameObject("Wreck");
            car.AddComponent<AudioSource>();
            wreck = car.AddComponent<CarExplosion>();
            wreck.nearSFX = Clip("nearSFX");
            wreck.farSFX = Clip("farSFX");
            wreck.tires = new Transform[4];
            wreck.tirePos = new Transform[4];
            // Each of the four tires gets Tire, Rotor and RimA renderers and starts kinematic.
            // Each also has a TirePos marker 0.5 above it, which the reset is checked against.
            for (int i = 0; i < 4; i++)
            {
                wreck.tires[i] = Part("Tire" + i, car.transform, new Vector3(i, 0, 0)).transform;
                wreck.tires[i].gameObject.AddComponent<Rigidbody>().isKinematic = true;
                foreach (string part in new[] { "Tire", "Rotor", "RimA" })
                    Part(part, wreck.tires[i], Vector3.zero).AddComponent<Renderer>().material = new Material { name = part };
                wreck.tirePos[i] = Part("TirePos" + i, car.transform, new Vector3(i, 0.5f, 0)).transform;
            }
            wreck.blast = Part("Blast", car.transform, Vector3.zero).AddComponent<ParticleEmitter>();
            wreck.sparks = Part("Sparks", car.transform, Vector3.zero).AddComponent<ParticleEmitter>();
            wreck.rdPoint = Part("RdPoint", car.transform, Vector3.up).transform;
            wreck.ragdoll = Ragdoll("Ragdoll").GetComponent<RagDollForce>();
            wreck.lowQragDoll = Ragdoll("LowRagdoll");
            wreck.lowQtire = new Material { name = "lowQtire" };
            wreck.lowQrotor = new Material { name = "lowQrotor" };
            wreck.lowQrim = new Material { name = "lowQrim" };
        });
        return wreck;
    }

    [Fact]
    public void CarExplosionBlastsShakesThrowsAndResets()
    {
        CarExplosion wreck = Wreck(false);
        Transform cam = Camera(new Vector3(0, 0, -10));
        Assert.False(wreck.gameObject.activeSelf);
        wreck.gameObject.SetActiveRecursively(true);
        // With the camera 10 away, both emitters get one particle and the near clip plays before
        // any frame runs.
        wreck.StartCoroutine(wreck.Explode(new Vector3(0, 10, 0)));
        Assert.Equal(new[] { 1, 1 }, new[] { wreck.blast.particleCount, wreck.sparks.particleCount });
        Assert.True(wreck.audio.isPlaying && wreck.audio.clip.name == "nearSFX");
        // One step later the camera has moved, and the full-quality ragdoll has been cloned. From
        // force 10 its body moves up at 16 and every tire at 11.
        Host.Step();
        Assert.NotEqual("(0.0, 0.0, -10.0)", cam.position.ToString());
        RagDollForce ragdoll = Host.Components<RagDollForce>().Single();
        Assert.Equal("Ragdoll(Clone)", ragdoll.name);
        Assert.Equal(16, ragdoll.bodyMasses[0].velocity.y, 3);
        Assert.All(wreck.tires, t => Assert.Equal(11, t.rigidbody.velocity.y, 3));
        Assert.Equal("Tire", wreck.tires[0].Find("Tire").renderer.material.name);
        // By 8.1 s the wreck is inactive and parked at y -100. Its tires are kinematic again and
        // back at their TirePos offsets, and the ragdoll clone is gone.
        Host.Run(8.1f);
        Assert.False(wreck.gameObject.activeSelf);
        Assert.Equal("(0.0, -100.0, 0.0)", wreck.transform.position.ToString());
        Assert.All(wreck.tires, t => Assert.True(t.rigidbody.isKinematic));
        Assert.Equal(wreck.tirePos.Select(p => p.localPosition.ToString()), wreck.tires.Select(t => t.localPosition.ToString()));
        Assert.Empty(Host.Components<RagDollForce>());
    }

    [Fact]
    public void LowQualityAndFarBlastsUseTheirOwnParts()
    {
        CarExplosion wreck = Wreck(true);
        // At 500 away the far clip plays and the camera stays put. Low quality swaps all three
        // materials on each tire and spawns the low ragdoll.
        Transform cam = Camera(new Vector3(0, 0, -500));
        Assert.All(wreck.tires, t => Assert.Equal(new[] { "lowQtire", "lowQrotor", "lowQrim" },
            new[] { t.Find("Tire").renderer.material.name, t.Find("Rotor").renderer.material.name, t.Find("RimA").renderer.material.name }));
        wreck.gameObject.SetActiveRecursively(true);
        wreck.StartCoroutine(wreck.Explode(Vector3.up));
        Host.Step();
        Assert.Equal("farSFX", wreck.audio.clip.name);
        Assert.Equal("(0.0, 0.0, -500.0)", cam.position.ToString());
        Assert.Equal("LowRagdoll(Clone)", Host.Components<RagDollForce>().Single().name);
        // After ResetExplosion, with aiExp cleared, a second blast still leaves exactly one
        // ragdoll in the scene.
        wreck.ResetExplosion();
        wreck.aiExp = false;
        wreck.gameObject.SetActiveRecursively(true);
        wreck.StartCoroutine(wreck.Explode(Vector3.up));
        Assert.Single(Host.Components<RagDollForce>());
    }

    [Fact]
    public void BlastDebrisAndRagdollPlayOutAndClearAway()
    {
        Blast blast = null;
        ExplosionDebris debris = null;
        RagDollForce ragdoll = null;
        Host.Load(() =>
        {
            Camera(Vector3.zero);
            GameObject blastObject = new GameObject("Blast");
            blastObject.AddComponent<AudioSource>();
            blast = blastObject.AddComponent<Blast>();
            blast.nearSFX = Clip("nearSFX");
            blast.farSFX = Clip("farSFX");
            // Fifty from the camera still selects the near clip.
            blastObject.transform.position = new Vector3(0, 0, 50);
            debris = new GameObject("Debris").AddComponent<ExplosionDebris>();
            debris.pieces = new Rigidbody[2];
            for (int i = 0; i < 2; i++)
            {
                GameObject piece = Part("Piece", debris.transform, Vector3.zero);
                piece.AddComponent<ExplosionBit>();
                debris.pieces[i] = piece.AddComponent<Rigidbody>();
            }
            GameObject body = new GameObject("Ragdoll");
            ragdoll = body.AddComponent<RagDollForce>();
            ragdoll.bodyMasses = new[] { Part("Body", body.transform, Vector3.zero).AddComponent<Rigidbody>() };
        });
        Host.Step();
        Assert.Equal("nearSFX", blast.audio.clip.name);
        Assert.True(blast.audio.isPlaying);
        // Debris pieces leave their parent at once. After one step the emptied Debris object is
        // gone, and force 10 gives each piece 12 along x and the ragdoll body 16 along z.
        debris.Explode(new Vector3(10, 0, 0));
        ragdoll.ForceRagdoll(new Vector3(0, 0, 10));
        Assert.All(debris.pieces, p => Assert.Null(p.transform.parent));
        Host.Step();
        Assert.Null(GameObject.Find("Debris"));
        Assert.All(debris.pieces, p => Assert.Equal(12, p.velocity.x, 3));
        Assert.Equal(16, ragdoll.bodyMasses[0].velocity.z, 3);
        // The blast object is gone by 1.5 s, while the pieces last until 8 s. The ragdoll built
        // here is not removed in that time.
        Host.Run(1.5f);
        Assert.Null(GameObject.Find("Blast"));
        Assert.NotNull(GameObject.Find("Piece"));
        Host.Run(6.5f);
        Assert.Null(GameObject.Find("Piece"));
        Assert.NotNull(GameObject.Find("Ragdoll"));
    }
}
