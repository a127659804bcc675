/*
 * Applies and undoes replacing a page document's adaptive view set: Commit installs the new set
 * and Rollback reinstalls the old one, each before calling the base method.
 */
namespace Quaratia.DocumentModel.Transactions;

public class AdaptiveViewSetTransaction : Transaction
{
    private readonly PageDocument document;

    private readonly AdaptiveViewSet oldAdaptiveViewSet;

    private readonly AdaptiveViewSet newAdaptiveViewSet;

    public AdaptiveViewSetTransaction(PageDocument document, AdaptiveViewSet adaptiveViewSet) : base(true)
    {
        this.document = document;
        // Taken when the transaction is built, so Rollback returns to the set held at that moment,
        // not the one held at Commit.
        oldAdaptiveViewSet = document.AdaptiveViewSet;
        newAdaptiveViewSet = adaptiveViewSet;
    }

    private AdaptiveViewSet OldAdaptiveViewSet => oldAdaptiveViewSet;

    private AdaptiveViewSet NewAdaptiveViewSet => newAdaptiveViewSet;

    public override void Commit()
    {
        document.SetAdaptiveViewSet(NewAdaptiveViewSet);
        base.Commit();
    }

    public override void Rollback()
    {
        document.SetAdaptiveViewSet(OldAdaptiveViewSet);
        base.Rollback();
    }
}
