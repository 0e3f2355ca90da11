// Stand-in for the upgrade particle effect (the game's effect, not rebuilt): nothing is drawn;
// each time it is shown is counted.
public class UpgradeParticle
{
    public static readonly UpgradeParticle instance = new UpgradeParticle();

    public int shownCount;

    public void ShowParticle()
    {
        shownCount++;
    }
}
