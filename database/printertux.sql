-- PRINTERTUX: the tables and columns that the kiosk's SQL names, and its account.
CREATE DATABASE IF NOT EXISTS PRINTERTUX CHARACTER SET utf8;
USE PRINTERTUX;

CREATE TABLE IF NOT EXISTS grupo (
    cod_grupo INT AUTO_INCREMENT PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS usuario (
    cod_usuario INT AUTO_INCREMENT PRIMARY KEY,
    cod_grupo INT NOT NULL REFERENCES grupo (cod_grupo),
    login VARCHAR(50) NOT NULL UNIQUE,
    senha VARCHAR(50) NOT NULL
);

CREATE TABLE IF NOT EXISTS politica (
    cod_politica INT AUTO_INCREMENT PRIMARY KEY,
    cod_grupo INT NOT NULL REFERENCES grupo (cod_grupo),
    quota_por_valor BOOLEAN NOT NULL
);

CREATE TABLE IF NOT EXISTS modp (
    cod_usuario INT NOT NULL REFERENCES usuario (cod_usuario),
    cod_politica INT NOT NULL REFERENCES politica (cod_politica),
    quota DECIMAL(10,2) NOT NULL,
    quota_credito DECIMAL(10,2) NOT NULL,
    PRIMARY KEY (cod_usuario, cod_politica)
);

-- Filled by the print server, which prints a document once liberada is 1.
CREATE TABLE IF NOT EXISTS impressao (
    cod_impressao INT AUTO_INCREMENT PRIMARY KEY,
    cod_usuario INT NOT NULL REFERENCES usuario (cod_usuario),
    documento VARCHAR(255) NOT NULL,
    paginas INT NOT NULL,
    liberada BOOLEAN NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS doc_professor (
    cod_doc INT AUTO_INCREMENT PRIMARY KEY,
    professor VARCHAR(100) NOT NULL,
    documento VARCHAR(255) NOT NULL,
    paginas INT NOT NULL
);

CREATE USER IF NOT EXISTS 'printertux'@'localhost' IDENTIFIED BY 'YOUR_PASSWORD';
CREATE USER IF NOT EXISTS 'printertux'@'127.0.0.1' IDENTIFIED BY 'YOUR_PASSWORD';
GRANT ALL PRIVILEGES ON PRINTERTUX.* TO 'printertux'@'localhost', 'printertux'@'127.0.0.1';
