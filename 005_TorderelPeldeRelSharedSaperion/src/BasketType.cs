/*
 * Basket kinds, with None as zero; IMask.Forward takes one together with a user.
 */
namespace Torderel.PeldeRel.Shared.Saperion
{
    public enum BasketType
    {
        None = 0,
        InBasket,
        DocumentBasket,
        OpenBasket
    };
}
