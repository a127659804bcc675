/*
 * Applies and undoes a change of a page document's adaptive view set id: Commit sets the new id
 * and Rollback sets the old one, each before calling the base method.
 */
namespace Quaratia.DocumentModel.Transactions;

using System;

public class AdaptiveViewSetIdTransaction : Transaction
{
    private readonly PageDocument document;

    private readonly Guid oldAdaptiveViewSetId;

    private readonly Guid newAdaptiveViewSetId;

    public AdaptiveViewSetIdTransaction(PageDocument document, Guid adaptiveViewSetId) : base(true)
    {
        this.document = document;
        // Captured at construction, so Rollback restores the id the document had then, even if it
        // changed before Commit.
        oldAdaptiveViewSetId = document.AdaptiveViewSetId;
        newAdaptiveViewSetId = adaptiveViewSetId;
    }

    private Guid OldAdaptiveViewSetId => oldAdaptiveViewSetId;

    private Guid NewAdaptiveViewSetId => newAdaptiveViewSetId;

    public override void Commit()
    {
        document.SetAdaptiveViewSetId(NewAdaptiveViewSetId);
        base.Commit();
    }

    public override void Rollback()
    {
        document.SetAdaptiveViewSetId(OldAdaptiveViewSetId);
        base.Rollback();
    }
}
