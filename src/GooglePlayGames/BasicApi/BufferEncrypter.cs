namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// A delegate that encrypts or decrypts a data buffer.
    /// </summary>
    public delegate byte[] BufferEncrypter(bool encrypt, byte[] data);

}
