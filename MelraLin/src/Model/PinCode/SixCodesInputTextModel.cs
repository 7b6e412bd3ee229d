/*
 * Holds the six-code entry's text and a count that SixCodesInputTextPresenter checks against six.
 */
namespace MelraLin.Model.PinCode
{
    class SixCodesInputTextModel
    {
        public int Number { get; set; }
        public string Code { get; set; }
    }
}
