/*
 * Only four distinct values exist: PreviousTextPlaceHolder 0, NextTextPlaceHolder 1,
 * PreviousLinkedItem 2 and NextLinkedItem 3. Every other name aliases one of them, for example
 * TabNext == Next == 1, so a switch cannot list two aliases of one value as separate cases.
 */
namespace FENDALIO.Interfaces
{
    public enum NavigateActivity
    {
        PreviousTextPlaceHolder,
        NextTextPlaceHolder,
        PreviousLinkedItem,
        NextLinkedItem,
        GotoPreviousTextPlaceholder = PreviousTextPlaceHolder,
        GotoNextTextPlaceholder = NextTextPlaceHolder,
        Previous = PreviousTextPlaceHolder,
        Next = NextTextPlaceHolder,
        TabPrevious = PreviousTextPlaceHolder,
        TabNext = NextTextPlaceHolder,
        GotoPreviousLinkedItem = PreviousLinkedItem,
        GotoNextLinkedItem = NextLinkedItem,
        SelectPrevious = PreviousLinkedItem,
        SelectNext = NextLinkedItem,
        Backward = PreviousLinkedItem,
        NavigateToNextLink = NextLinkedItem
    }
}
