/*
 * Stand-in for kernel32's GetPrivateProfileString and WritePrivateProfileString on this machine
 * (Linux, under Mono), the two calls RecordInformation.DataBank keeps its settings with.
 * Windows keeps its own kernel32; .ci/run builds this as libkernel32.so beside the test
 * assembly, where Mono's P/Invoke finds it for "kernel32".
 * The file is a plain INI file: "[section]" lines and "key=value" lines, names compared without
 * case. The paths DataBank passes have backslashes; they are read as slashes here.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>

static void to_unix_path(const char *in, char *out, size_t size)
{
    size_t i;
    for (i = 0; in[i] != '\0' && i + 1 < size; i++)
        out[i] = in[i] == '\\' ? '/' : in[i];
    out[i] = '\0';
}

static char *trim(char *s)
{
    char *end;
    while (isspace((unsigned char)*s))
        s++;
    end = s + strlen(s);
    while (end > s && isspace((unsigned char)end[-1]))
        *--end = '\0';
    return s;
}

/* Reads the whole file; returns NULL when it can't be read. */
static char *read_all(const char *path)
{
    FILE *f = fopen(path, "rb");
    char *data;
    long len;
    if (f == NULL)
        return NULL;
    fseek(f, 0, SEEK_END);
    len = ftell(f);
    fseek(f, 0, SEEK_SET);
    data = malloc(len + 1);
    len = (long)fread(data, 1, len, f);
    data[len] = '\0';
    fclose(f);
    return data;
}

/* Is this line "[section]" (any section when section is NULL)? */
static int is_section(const char *line, const char *section)
{
    char buf[1024];
    char *s, *close;
    snprintf(buf, sizeof buf, "%s", line);
    s = trim(buf);
    if (*s != '[' || (close = strchr(s, ']')) == NULL)
        return 0;
    *close = '\0';
    return section == NULL || strcasecmp(trim(s + 1), section) == 0;
}

/* Is this line "key=..."? Sets *value to what follows the '=' when it is. */
static int is_key(const char *line, const char *key, char *value, size_t size)
{
    char buf[4096];
    char *eq;
    snprintf(buf, sizeof buf, "%s", line);
    if ((eq = strchr(buf, '=')) == NULL)
        return 0;
    *eq = '\0';
    if (strcasecmp(trim(buf), key) != 0)
        return 0;
    if (value != NULL)
        snprintf(value, size, "%s", trim(eq + 1));
    return 1;
}

int GetPrivateProfileString(const char *section, const char *key, const char *def,
                            char *retval, int size, const char *filePath)
{
    char path[4096], value[4096];
    char *data, *line, *save = NULL;
    int in_section = 0, found = 0;
    to_unix_path(filePath, path, sizeof path);
    if ((data = read_all(path)) != NULL)
    {
        for (line = strtok_r(data, "\r\n", &save); line != NULL && !found; line = strtok_r(NULL, "\r\n", &save))
        {
            if (is_section(line, NULL))
                in_section = is_section(line, section);
            else if (in_section)
                found = is_key(line, key, value, sizeof value);
        }
        free(data);
    }
    if (size <= 0)
        return 0;
    snprintf(retval, size, "%s", found ? value : (def != NULL ? def : ""));
    return (int)strlen(retval);
}

long WritePrivateProfileString(const char *section, const char *key, const char *val,
                               const char *filePath)
{
    char path[4096];
    char *data, *line, *next;
    int in_section = 0, done = 0;
    FILE *f;
    to_unix_path(filePath, path, sizeof path);
    data = read_all(path);
    if ((f = fopen(path, "wb")) == NULL)
    {
        free(data);
        return 0;
    }
    for (line = data; line != NULL && *line != '\0'; line = next)
    {
        next = strchr(line, '\n');
        if (next != NULL)
            *next++ = '\0';
        if (line[0] != '\0' && line[strlen(line) - 1] == '\r')
            line[strlen(line) - 1] = '\0';
        if (is_section(line, NULL))
        {
            /* Leaving the section without the key: it goes at the section's end. */
            if (in_section && !done)
            {
                fprintf(f, "%s=%s\r\n", key, val);
                done = 1;
            }
            in_section = is_section(line, section);
        }
        else if (in_section && !done && is_key(line, key, NULL, 0))
        {
            fprintf(f, "%s=%s\r\n", key, val);
            done = 1;
            continue;
        }
        fprintf(f, "%s\r\n", line);
    }
    if (!done)
    {
        if (!in_section)
            fprintf(f, "[%s]\r\n", section);
        fprintf(f, "%s=%s\r\n", key, val);
    }
    fclose(f);
    free(data);
    return 1;
}
