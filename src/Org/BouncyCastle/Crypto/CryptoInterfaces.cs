/*
 * BouncyCastle contracts for key-pair generation, key agreement, DSA-style signing, entropy
 * sources and signature calculators. Interfaces that expose Init must be initialised first, before
 * GenerateKeyPair, CalculateAgreement, GenerateSignature or VerifySignature is called.
 */
using System.IO;
using Org.BouncyCastle.Math;

namespace Org.BouncyCastle.Crypto
{
    public interface IAsymmetricCipherKeyPairGenerator
    {
        void Init(KeyGenerationParameters parameters);

        AsymmetricCipherKeyPair GenerateKeyPair();
    }

    public interface IBasicAgreement
    {
        void Init(ICipherParameters parameters);

        int GetFieldSize();

        BigInteger CalculateAgreement(ICipherParameters pubKey);
    }

    public interface IBlockResult
    {
        byte[] Collect();

        int Collect(byte[] destination, int offset);
    }

    public interface IDsa
    {
        string AlgorithmName { get; }

        /// <summary>
        /// forSigning picks the mode: pass true with a private key before GenerateSignature, and
        /// false with a public key before VerifySignature.
        /// </summary>
        void Init(bool forSigning, ICipherParameters parameters);

        /// <summary>
        /// The returned array holds r and s, the two values VerifySignature takes back.
        /// </summary>
        BigInteger[] GenerateSignature(byte[] message);

        bool VerifySignature(byte[] message, BigInteger r, BigInteger s);
    }

    public interface IEntropySource
    {
        bool IsPredictionResistant { get; }

        byte[] GetEntropy();

        int EntropySize { get; }
    }

    public interface IEntropySourceProvider
    {
        IEntropySource Get(int bitsRequired);
    }

    public interface ISignatureFactory
    {
        object AlgorithmDetails { get; }

        IStreamCalculator CreateCalculator();
    }

    public interface ISignerWithRecovery : ISigner
    {
        bool HasFullMessage();

        byte[] GetRecoveredMessage();

        void UpdateWithRecoveredMessage(byte[] signature);
    }

    public interface IStreamCalculator
    {
        Stream Stream { get; }

        object GetResult();
    }
}
