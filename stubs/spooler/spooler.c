/*
 * Stand-in for the Windows print spooler (winspool.drv) and for the card printer behind it, with
 * its status monitor and its driver; it also stands in for the few kernel32 calls the SDK makes.
 * Mono loads it in their place through Garderio.PrinterSDK.dll.config. It is not the real spooler:
 * a printer is a folder and its values are files.
 *
 * The printers live under the folder named by the environment variable GARDERIO_PRINTERS; printer
 * "<name>" is the folder <root>/<name>, and its value "A/B" is the file <root>/<name>/A/B. Every
 * request that reaches a printer adds a line "<call> <value>" to its file requests.log.
 *
 * Under Mono the strings of CharSet.Ansi and CharSet.Auto imports arrive as UTF-8 and those of
 * CharSet.Unicode ones as UTF-16; entry points are looked up as written, without an A or W suffix.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <iconv.h>
#include <limits.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>

#define ERROR_FILE_NOT_FOUND 2
#define ERROR_PATH_NOT_FOUND 3
#define ERROR_INVALID_HANDLE 6
#define ERROR_INVALID_PARAMETER 87
#define ERROR_INSUFFICIENT_BUFFER 122
#define ERROR_INVALID_LEVEL 124
#define ERROR_MOD_NOT_FOUND 126
#define ERROR_PROC_NOT_FOUND 127
#define ERROR_MORE_DATA 234
#define ERROR_INVALID_PRINTER_NAME 1801

#define REG_BINARY 3
#define PRINTER_CONTROL_PURGE 3
#define DM_OUT_BUFFER 2
#define IDOK 1
#define BIDI_NULL 0
#define BIDI_BLOB 7

/* Size of the public part of a DEVMODEW and of the driver's private part, which holds the
 * printer's settings XML as NUL-terminated UTF-8. */
#define DEVMODE_SIZE 220
#define DRIVER_EXTRA 4096

typedef struct
{
    char szName[PATH_MAX];
    char szFolder[PATH_MAX];
} PRINTER;

typedef struct
{
    uint16_t dmDeviceName[32];
    uint16_t dmSpecVersion;
    uint16_t dmDriverVersion;
    uint16_t dmSize;
    uint16_t dmDriverExtra;
    uint8_t rest[DEVMODE_SIZE - 72];
} DEVMODEW;

typedef struct
{
    char *pPrinterName;
    char *pPortName;
    uint32_t Attributes;
    uint32_t DeviceNotSelectedTimeout;
    uint32_t TransmissionRetryTimeout;
} PRINTER_INFO_5;

typedef struct
{
    uint32_t cVersion;
    char *pName;
    char *pEnvironment;
    char *pDriverPath;
    char *pDataFile;
    char *pConfigFile;
} DRIVER_INFO_2;

typedef struct
{
    uint32_t cbBuf;
    uint8_t *pData;
} BINARY_CONTAINER;

typedef struct
{
    uint32_t dwBidiType;
    union
    {
        int32_t bData;
        int32_t iData;
        uint16_t *sData;
        float fData;
        BINARY_CONTAINER biData;
    } u;
} BIDI_DATA;

typedef struct
{
    uint32_t dwReqNumber;
    uint16_t *pSchema;
    BIDI_DATA data;
} BIDI_REQUEST_DATA;

typedef struct
{
    uint32_t Version;
    uint32_t Flags;
    uint32_t Count;
    BIDI_REQUEST_DATA aData[1];
} BIDI_REQUEST_CONTAINER;

typedef struct
{
    uint32_t dwResult;
    uint32_t dwReqNumber;
    uint16_t *pSchema;
    BIDI_DATA data;
} BIDI_RESPONSE_DATA;

typedef struct
{
    uint32_t Version;
    uint32_t Flags;
    uint32_t Count;
    BIDI_RESPONSE_DATA aData[1];
} BIDI_RESPONSE_CONTAINER;

static __thread uint32_t g_dwLastError;

/* Mono's SetLastError reads errno; GetLastError reads the thread's own copy. */
static void set_last_error(uint32_t dwError)
{
    g_dwLastError = dwError;
    errno = (int)dwError;
}

static void value_path(const PRINTER *pPrinter, const char *pValueName, char *szPath)
{
    snprintf(szPath, PATH_MAX, "%s/%s", pPrinter->szFolder, pValueName);
}

static void log_request(const PRINTER *pPrinter, const char *pCall, const char *pValueName)
{
    char szPath[PATH_MAX];
    value_path(pPrinter, "requests.log", szPath);
    FILE *pFile = fopen(szPath, "a");
    if (pFile)
    {
        fprintf(pFile, "%s %s\n", pCall, pValueName);
        fclose(pFile);
    }
}

/* Reads a whole value file; the buffer has a NUL past its end. NULL when it is absent. */
static char *read_value(const PRINTER *pPrinter, const char *pValueName, size_t *pLength)
{
    char szPath[PATH_MAX];
    value_path(pPrinter, pValueName, szPath);
    FILE *pFile = fopen(szPath, "rb");
    if (!pFile)
        return NULL;
    fseek(pFile, 0, SEEK_END);
    long lSize = ftell(pFile);
    fseek(pFile, 0, SEEK_SET);
    char *pData = malloc(lSize + 1);
    *pLength = fread(pData, 1, lSize, pFile);
    pData[*pLength] = 0;
    fclose(pFile);
    return pData;
}

static int write_value(const PRINTER *pPrinter, const char *pValueName, const void *pData, size_t nLength)
{
    char szPath[PATH_MAX];
    value_path(pPrinter, pValueName, szPath);
    FILE *pFile = fopen(szPath, "wb");
    if (!pFile)
        return 0;
    fwrite(pData, 1, nLength, pFile);
    fclose(pFile);
    return 1;
}

/* Converts between encodings with iconv; the result ends in four NUL bytes. */
static char *convert(const char *pTo, const char *pFrom, const char *pIn, size_t nIn, size_t *pOut)
{
    size_t nSize = nIn * 4 + 4;
    char *pResult = calloc(nSize, 1);
    char *pNext = pResult;
    size_t nLeft = nSize - 4;
    iconv_t cd = iconv_open(pTo, pFrom);
    iconv(cd, (char **)&pIn, &nIn, &pNext, &nLeft);
    iconv_close(cd);
    *pOut = pNext - pResult;
    return pResult;
}

static char *wide_to_utf8(const uint16_t *pWide)
{
    size_t nLength = 0, nOut;
    while (pWide[nLength])
        nLength++;
    return convert("UTF-8", "UTF-16LE", (const char *)pWide, nLength * 2, &nOut);
}

/* A BSTR: a 4-byte length in bytes, then the UTF-16 text; the pointer is to the text. */
static uint16_t *make_bstr(const char *pText)
{
    size_t nBytes;
    char *pWide = convert("UTF-16LE", "UTF-8", pText, strlen(pText), &nBytes);
    uint8_t *pBstr = malloc(4 + nBytes + 2);
    *(uint32_t *)pBstr = (uint32_t)nBytes;
    memcpy(pBstr + 4, pWide, nBytes + 2);
    free(pWide);
    return (uint16_t *)(pBstr + 4);
}

/* ---- stand-in for winspool.drv ---- */

int OpenPrinter(const char *pPrinterName, void **phPrinter, void *pDefault)
{
    const char *pRoot = getenv("GARDERIO_PRINTERS");
    struct stat st;
    PRINTER printer;
    (void)pDefault;
    *phPrinter = NULL;
    if (!pRoot || !pPrinterName || !*pPrinterName)
    {
        set_last_error(ERROR_INVALID_PRINTER_NAME);
        return 0;
    }
    snprintf(printer.szName, PATH_MAX, "%s", pPrinterName);
    snprintf(printer.szFolder, PATH_MAX, "%s/%s", pRoot, pPrinterName);
    if (stat(printer.szFolder, &st) != 0 || !S_ISDIR(st.st_mode))
    {
        set_last_error(ERROR_INVALID_PRINTER_NAME);
        return 0;
    }
    *phPrinter = malloc(sizeof(PRINTER));
    memcpy(*phPrinter, &printer, sizeof(PRINTER));
    return 1;
}

int ClosePrinter(void *hPrinter)
{
    if (!hPrinter)
    {
        set_last_error(ERROR_INVALID_HANDLE);
        return 0;
    }
    free(hPrinter);
    return 1;
}

uint32_t GetPrinterData(void *hPrinter, const char *pValueName, uint32_t *pType, uint8_t *pData,
                        uint32_t nSize, uint32_t *pcbNeeded)
{
    size_t nLength;
    if (!hPrinter)
        return ERROR_INVALID_HANDLE;
    log_request(hPrinter, "GetPrinterData", pValueName);
    char *pValue = read_value(hPrinter, pValueName, &nLength);
    if (!pValue)
        return ERROR_FILE_NOT_FOUND;
    *pcbNeeded = (uint32_t)nLength;
    if (pType)
        *pType = REG_BINARY;
    uint32_t dwResult = 0;
    if (nSize < nLength)
        dwResult = ERROR_MORE_DATA;
    else
        memcpy(pData, pValue, nLength);
    free(pValue);
    return dwResult;
}

uint32_t SetPrinterData(void *hPrinter, const char *pValueName, uint32_t Type, const uint8_t *pData,
                        uint32_t cbData)
{
    (void)Type;
    if (!hPrinter)
        return ERROR_INVALID_HANDLE;
    log_request(hPrinter, "SetPrinterData", pValueName);
    return write_value(hPrinter, pValueName, pData, cbData) ? 0 : ERROR_PATH_NOT_FOUND;
}

/* Level 5 only: the printer's name and the port named in its file Port. */
int GetPrinter(void *hPrinter, uint32_t Level, uint8_t *pPrinter, uint32_t cbBuf, uint32_t *pcbNeeded)
{
    PRINTER *pStandIn = hPrinter;
    size_t nPort = 0;
    if (!hPrinter)
    {
        set_last_error(ERROR_INVALID_HANDLE);
        return 0;
    }
    if (Level != 5)
    {
        set_last_error(ERROR_INVALID_LEVEL);
        return 0;
    }
    char *pPort = read_value(pStandIn, "Port", &nPort);
    if (!pPort)
        pPort = calloc(1, 1);
    pPort[strcspn(pPort, "\r\n")] = 0;
    size_t nName = strlen(pStandIn->szName) + 1;
    nPort = strlen(pPort) + 1;
    *pcbNeeded = (uint32_t)(sizeof(PRINTER_INFO_5) + nName + nPort);
    if (cbBuf < *pcbNeeded)
    {
        free(pPort);
        set_last_error(ERROR_INSUFFICIENT_BUFFER);
        return 0;
    }
    PRINTER_INFO_5 *pInfo = (PRINTER_INFO_5 *)pPrinter;
    memset(pInfo, 0, sizeof(PRINTER_INFO_5));
    pInfo->pPrinterName = (char *)(pInfo + 1);
    memcpy(pInfo->pPrinterName, pStandIn->szName, nName);
    pInfo->pPortName = pInfo->pPrinterName + nName;
    memcpy(pInfo->pPortName, pPort, nPort);
    free(pPort);
    return 1;
}

/* Level 0 purges the queue (no job is spooled here); level 9 stores the default device mode's
 * private part as the printer's Devmode.xml. */
int SetPrinter(void *hPrinter, uint32_t Level, uint8_t *pPrinter, uint32_t Command)
{
    if (!hPrinter)
    {
        set_last_error(ERROR_INVALID_HANDLE);
        return 0;
    }
    if (Level == 0 && Command == PRINTER_CONTROL_PURGE)
    {
        log_request(hPrinter, "SetPrinter", "Purge");
        return 1;
    }
    if (Level == 9 && pPrinter)
    {
        DEVMODEW *pDevmode = *(DEVMODEW **)pPrinter;
        const char *pPrivate = (const char *)pDevmode + pDevmode->dmSize;
        log_request(hPrinter, "SetPrinter", "Devmode.xml");
        return write_value(hPrinter, "Devmode.xml", pPrivate, strnlen(pPrivate, pDevmode->dmDriverExtra));
    }
    set_last_error(ERROR_INVALID_PARAMETER);
    return 0;
}

/* The printer's default device mode: a DEVMODEW header followed by the private part, which holds
 * the printer's file Devmode.xml. */
int32_t DocumentProperties(void *hWnd, void *hPrinter, const char *pDeviceName, DEVMODEW *pDevModeOutput,
                           DEVMODEW *pDevModeInput, uint32_t fMode)
{
    PRINTER *pStandIn = hPrinter;
    size_t nLength = 0, nName;
    (void)hWnd;
    (void)pDeviceName;
    (void)pDevModeInput;
    if (!hPrinter)
    {
        set_last_error(ERROR_INVALID_HANDLE);
        return -1;
    }
    if (fMode == 0)
        return DEVMODE_SIZE + DRIVER_EXTRA;
    if (!(fMode & DM_OUT_BUFFER) || !pDevModeOutput)
        return IDOK;
    char *pXml = read_value(pStandIn, "Devmode.xml", &nLength);
    if (!pXml)
        pXml = calloc(1, 1);
    if (nLength >= DRIVER_EXTRA)
    {
        free(pXml);
        set_last_error(ERROR_INSUFFICIENT_BUFFER);
        return -1;
    }
    memset(pDevModeOutput, 0, DEVMODE_SIZE + DRIVER_EXTRA);
    char *pName = convert("UTF-16LE", "UTF-8", pStandIn->szName, strlen(pStandIn->szName), &nName);
    memcpy(pDevModeOutput->dmDeviceName, pName, nName < 62 ? nName : 62);
    free(pName);
    pDevModeOutput->dmSpecVersion = 0x0401;
    pDevModeOutput->dmSize = DEVMODE_SIZE;
    pDevModeOutput->dmDriverExtra = DRIVER_EXTRA;
    memcpy((char *)pDevModeOutput + DEVMODE_SIZE, pXml, nLength + 1);
    free(pXml);
    return IDOK;
}

/* Stands in for the driver: its config file is this library, which exports FSDKDriverInterface. */
int GetPrinterDriver(void *hPrinter, const char *pEnvironment, uint32_t Level, uint8_t *pDriverInfo,
                     uint32_t cbBuf, uint32_t *pcbNeeded)
{
    Dl_info info;
    char szLibrary[PATH_MAX];
    (void)pEnvironment;
    *pcbNeeded = 0;
    if (!hPrinter)
    {
        set_last_error(ERROR_INVALID_HANDLE);
        return 0;
    }
    if (Level != 2)
    {
        set_last_error(ERROR_INVALID_LEVEL);
        return 0;
    }
    dladdr((void *)GetPrinterDriver, &info);
    if (!realpath(info.dli_fname, szLibrary))
        snprintf(szLibrary, PATH_MAX, "%s", info.dli_fname);
    size_t nLibrary = strlen(szLibrary) + 1;
    *pcbNeeded = (uint32_t)(sizeof(DRIVER_INFO_2) + nLibrary);
    if (cbBuf < *pcbNeeded)
    {
        set_last_error(ERROR_INSUFFICIENT_BUFFER);
        return 0;
    }
    DRIVER_INFO_2 *pInfo = (DRIVER_INFO_2 *)pDriverInfo;
    memset(pInfo, 0, sizeof(DRIVER_INFO_2));
    pInfo->cVersion = 3;
    pInfo->pDriverPath = (char *)(pInfo + 1);
    memcpy(pInfo->pDriverPath, szLibrary, nLibrary);
    pInfo->pDataFile = pInfo->pDriverPath;
    pInfo->pConfigFile = pInfo->pDriverPath;
    return 1;
}

/* Stores the request's bytes as the printer's PassthroughIn and answers with its PassthroughOut. */
uint32_t SendRecvBidiData(void *hPrinter, const uint16_t *pAction, const BIDI_REQUEST_CONTAINER *pReqData,
                          BIDI_RESPONSE_CONTAINER **ppResData)
{
    size_t nLength;
    (void)pAction;
    if (!hPrinter || !pReqData || pReqData->Count < 1 || !ppResData)
        return ERROR_INVALID_PARAMETER;
    const BIDI_REQUEST_DATA *pRequest = &pReqData->aData[0];
    char *pSchema = wide_to_utf8(pRequest->pSchema);
    log_request(hPrinter, "SendRecvBidiData", pSchema);
    free(pSchema);
    if (pRequest->data.dwBidiType != BIDI_BLOB)
        return ERROR_INVALID_PARAMETER;
    write_value(hPrinter, "PassthroughIn", pRequest->data.u.biData.pData, pRequest->data.u.biData.cbBuf);

    char *pAnswer = read_value(hPrinter, "PassthroughOut", &nLength);
    BIDI_RESPONSE_CONTAINER *pResponse = calloc(1, sizeof(BIDI_RESPONSE_CONTAINER));
    pResponse->Version = 1;
    pResponse->Count = 1;
    pResponse->aData[0].dwReqNumber = pRequest->dwReqNumber;
    if (pAnswer)
    {
        pResponse->aData[0].data.dwBidiType = BIDI_BLOB;
        pResponse->aData[0].data.u.biData.cbBuf = (uint32_t)nLength;
        pResponse->aData[0].data.u.biData.pData = (uint8_t *)pAnswer;
    }
    else
    {
        pResponse->aData[0].dwResult = ERROR_FILE_NOT_FOUND;
        pResponse->aData[0].data.dwBidiType = BIDI_NULL;
    }
    *ppResData = pResponse;
    return 0;
}

uint32_t FreeBidiResponseContainer(BIDI_RESPONSE_CONTAINER *pData)
{
    if (pData)
    {
        if (pData->aData[0].data.dwBidiType == BIDI_BLOB)
            free(pData->aData[0].data.u.biData.pData);
        free(pData);
    }
    return 0;
}

/* ---- stand-in for the printer driver's configuration library ---- */

/* Sets the Ribbon attribute of the DEVICE element in the XML of the private part to the Type label
 * of the printer's RibbonInfo. */
static int auto_ribbon_select(PRINTER *pPrinter, char *pXml, size_t nCapacity)
{
    size_t nLength;
    int iResult = 1;
    char *pInfo = read_value(pPrinter, "RibbonInfo", &nLength);
    if (!pInfo)
        return 1;
    char *pType = pInfo;
    while ((pType = strstr(pType, "Type=")) && pType != pInfo && pType[-1] != ';')
        pType++;
    char *pDevice = strstr(pXml, "<DEVICE");
    char *pAttribute = pDevice ? strstr(pDevice, " Ribbon=\"") : NULL;
    char *pTagEnd = pDevice ? strchr(pDevice, '>') : NULL;
    if (pType && pAttribute && pAttribute < pTagEnd)
    {
        pType += strlen("Type=");
        pType[strcspn(pType, ";")] = 0;
        char *pValue = pAttribute + strlen(" Ribbon=\"");
        char *pValueEnd = strchr(pValue, '"');
        size_t nNew = strlen(pXml) - (pValueEnd - pValue) + strlen(pType);
        if (nNew < nCapacity)
        {
            memmove(pValue + strlen(pType), pValueEnd, strlen(pValueEnd) + 1);
            memcpy(pValue, pType, strlen(pType));
            iResult = 0;
        }
    }
    free(pInfo);
    return iResult;
}

/* The driver's one export: the BSTR function name chooses the operation; 0 is success. */
int32_t FSDKDriverInterface(const uint16_t *function, uint16_t **pbstrReturn, const uint16_t *bstrPrinterName,
                            void *argument, DEVMODEW *pdm)
{
    int32_t iResult = 1;
    (void)pbstrReturn;
    (void)bstrPrinterName;
    if (!function || !pdm)
        return 1;
    char *pFunction = wide_to_utf8(function);
    char *pPrivate = (char *)pdm + pdm->dmSize;
    size_t nCapacity = pdm->dmDriverExtra;
    if (strcmp(pFunction, "DevmodeToXML") == 0)
    {
        char *pXml = strndup(pPrivate, nCapacity);
        *(uint16_t **)argument = make_bstr(pXml);
        free(pXml);
        iResult = 0;
    }
    else if (strcmp(pFunction, "XMLToDevmode") == 0)
    {
        char *pXml = argument ? wide_to_utf8(argument) : calloc(1, 1);
        if (strlen(pXml) < nCapacity)
        {
            strcpy(pPrivate, pXml);
            iResult = 0;
        }
        free(pXml);
    }
    else if (strcmp(pFunction, "AutoRibbonSelect") == 0 && *(void **)argument)
    {
        iResult = auto_ribbon_select(*(PRINTER **)argument, pPrivate, nCapacity);
    }
    free(pFunction);
    return iResult;
}

/* ---- stand-in for the few kernel32.dll calls the SDK makes ---- */

/* The memory the SDK hands these is fixed, so locking gives the block itself. */
void *GlobalLock(void *hMem)
{
    return hMem;
}

int GlobalUnlock(void *hMem)
{
    (void)hMem;
    return 0;
}

void *GlobalFree(void *hMem)
{
    free(hMem);
    return NULL;
}

void *LoadLibrary(const char *pFileName)
{
    void *hModule = (pFileName && *pFileName) ? dlopen(pFileName, RTLD_NOW) : NULL;
    if (!hModule)
        set_last_error(ERROR_MOD_NOT_FOUND);
    return hModule;
}

void *GetProcAddress(void *hModule, const char *pProcName)
{
    void *pProc = dlsym(hModule, pProcName);
    if (!pProc)
        set_last_error(ERROR_PROC_NOT_FOUND);
    return pProc;
}

int FreeLibrary(void *hModule)
{
    return dlclose(hModule) == 0;
}

uint32_t GetLastError(void)
{
    return g_dwLastError;
}
