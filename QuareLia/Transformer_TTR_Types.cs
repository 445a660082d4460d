/*
 * Four ratio tester types numbered 0 through 3.
 */
namespace QuareLia;
public enum Transformer_TTR_Types
    {
        Transformer_33 = 0,
        Transformer_34 = 1,
        Transformer_43 = 2,
        Transformer_44 = 3
    }
