namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Encrypts or decrypts a byte buffer.
    /// </summary>
    public delegate byte[] BufferEncrypter(bool encrypt, byte[] data);
}
