/*
 * Declares an empty view type that adds nothing to its View base.
 */
using strange.extensions.mediation.impl;

public class BoardElement : View
{

}
