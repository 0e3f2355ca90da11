// Stand-in for the upgrade particle effect (the game's effect, not rebuilt): nothing is drawn.
public class UpgradeParticle
{
    public static readonly UpgradeParticle instance = new UpgradeParticle();

    public void ShowParticle()
    {
    }
}
